// Stands in for an outside library namespace that src/ScreenEndGame.cs only imports (no type from
// it is used). An empty namespace is not written into the assembly, so one internal type keeps it
// visible to the game's `using`.
namespace com.valdador.core.behaviours
{
	internal class Behaviours
	{
	}
}
