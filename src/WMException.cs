// Imported by TGCalandraWave, TGCalpurnia1 and TGCalpurnia4; no type from it is used.
namespace WMException
{
}
