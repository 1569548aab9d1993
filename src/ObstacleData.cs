/// <summary>
/// Holds the obstacle settings for one mission; defaults are difficulty 0 to 5, meteors off and
/// meteorTimer 10.
/// </summary>
public class ObstacleData
{
    public bool meteors;
    public float meteorTimer;
    public float baseDifficulty;
    public float maxDifficulty;

    public ObstacleData() {
        this.baseDifficulty = 0;
        this.maxDifficulty = 5;
        this.meteors = false;
        this.meteorTimer = 10f;
    }
    
	public void dispose() {
		
	}
}
