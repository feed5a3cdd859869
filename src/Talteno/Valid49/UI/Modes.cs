namespace Talteno.Valid49.UI
{
    /// <summary>The list-screen modes of this application's own screens.</summary>
    public static class ModeAdd
    {
        public const int All = 1;
        public const int NoDelete = 2;
    }

    public static class GridMode
    {
        public const int RKPD_TAMBAH = 1;
    }

    public enum Valid49Context
    {
        TITLE_BELANJA_LANGSUNG = 1
    }
}
