// Rules the jobs rest on: the tween eases and the asset registry.
using System;
using Xunit;

public class RuleTests
{
	[Fact]
	public void EveryEaseTheTweensNameStartsAtBeginAndEndsAtBeginPlusChange()
	{
		// The empty name is included, so getEaseMethod must return a working ease for it too.
		string[] names = { "", "linear", "quad", "quadIn", "quadOut", "ease", "easeIn", "easeOut", "expoOut",
			"elasticOut", "bounceIn", "bounceOut", "bumpIn", "bumpOut", "blastOut" };

		foreach( string name in names )
		{
			WMTween.EaseDelegate ease = PennerManager.getEaseMethod( name );
			// The arguments are begin 10, change 5, time, and duration 2. Time 0 must give 10 and
			// time 2 must give 15, to 3 decimals.
			Assert.Equal( 10.0f, ease( 10.0f, 5.0f, 0.0f, 2.0f ), 3 );
			Assert.Equal( 15.0f, ease( 10.0f, 5.0f, 2.0f, 2.0f ), 3 );
		}

		// At half time, linear gives 10 + 5 × 1/2 = 12.5. For a change of 1, quadIn stays below
		// 0.5 and quadOut above it.
		Assert.Equal( 12.5f, PennerManager.getEaseMethod( "linear" )( 10.0f, 5.0f, 1.0f, 2.0f ), 3 );
		Assert.True( PennerManager.getEaseMethod( "quadIn" )( 0.0f, 1.0f, 1.0f, 2.0f ) < 0.5f );
		Assert.True( PennerManager.getEaseMethod( "quadOut" )( 0.0f, 1.0f, 1.0f, 2.0f ) > 0.5f );
	}

	[Fact]
	public void EveryAssetHasAPathAndNamesParseToTheirAsset()
	{
		WMManifest manifest = new WMManifest();

		// Every enum value, NONE included, needs a path entry.
		foreach( ASSET asset in Enum.GetValues( typeof( ASSET ) ) )
		{
			Assert.True( manifest.paths.ContainsKey( asset ), asset.ToString() );
		}

		Assert.Equal( 0, (int)ASSET.NONE );
		Assert.Equal( ASSET.NONE, WMManifest.stringToAsset( "" ) );
		Assert.Equal( ASSET.mm_pause_help, WMManifest.stringToAsset( "mm_pause_help" ) );
		// Parsing is case-sensitive, so a capital first letter throws.
		Assert.Throws<ArgumentException>( () => WMManifest.stringToAsset( "Mm_pause_help" ) );
	}
}
