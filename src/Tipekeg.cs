namespace Talteno.Valid49.BO
{
    /// <summary>The Type of an activity: a header has children, a detail has none.</summary>
    public static class Tipekeg
    {
        public const string TIPE_HEADER = "H";
        public const string TIPE_DETAIL = "D";
    }

    /// <summary>The Levelkeg of an activity.</summary>
    public static class ParamKegiatan
    {
        public const string SUBKEG = "Sub";
    }
}
