// Stands for the obfuscator's hidden strings of this program: only the called members, each
// returning its own name. The real texts are not in the sources, so nothing here decodes them.
namespace a
{
    internal static class i
    {
        public static string 섺섴() => nameof(섺섴);
        public static string 섺섷() => nameof(섺섷);
        public static string 섺센() => nameof(섺센);
        public static string 섺섽() => nameof(섺섽);
        public static string 섺셀() => nameof(섺셀);
        public static string 섺셅() => nameof(섺셅);
        public static string 섺셆() => nameof(섺셆);
        public static string 섺셇() => nameof(섺셇);
        public static string 섺셈() => nameof(섺셈);
        public static string 섺셒() => nameof(섺셒);
        public static string 섺셓() => nameof(섺셓);
        public static string 섺셖() => nameof(섺셖);
        public static string 섺션() => nameof(섺션);
        public static string 섺셙() => nameof(섺셙);
        public static string 섺셛() => nameof(섺셛);
        public static string 섺셜() => nameof(섺셜);
        public static string 섺셞() => nameof(섺셞);
        public static string 섺셠() => nameof(섺셠);
        public static string 섺셡() => nameof(섺셡);
        public static string 섺셣() => nameof(섺셣);
        public static string 섺셦() => nameof(섺셦);
        public static string 섺셨() => nameof(섺셨);
        public static string 섺셲() => nameof(섺셲);
        public static string 섺셴() => nameof(섺셴);
        public static string 섺셻() => nameof(섺셻);
        public static string 섺셽() => nameof(섺셽);
        public static string 섺솁() => nameof(섺솁);
        public static string 섺솂() => nameof(섺솂);
        public static string 섺솄() => nameof(섺솄);
        public static string 섺솆() => nameof(섺솆);
        public static string 섺솈() => nameof(섺솈);
        public static string 섺솉() => nameof(섺솉);
        public static string 섺솊() => nameof(섺솊);
        public static string 섺소() => nameof(섺소);
        public static string 섺솏() => nameof(섺솏);
        public static string 섺손() => nameof(섺손);
        public static string 섺솓() => nameof(섺솓);
        public static string 섺솕() => nameof(섺솕);
        public static string 섺솖() => nameof(섺솖);
        public static string 섺솘() => nameof(섺솘);
        public static string 섺솙() => nameof(섺솙);
        public static string 섺솚() => nameof(섺솚);
        public static string 섺솞() => nameof(섺솞);
        public static string 섺솦() => nameof(섺솦);
        public static string 섺솧() => nameof(섺솧);
        public static string 섺솨() => nameof(섺솨);
        public static string 섺솩() => nameof(섺솩);
        public static string 섺솬() => nameof(섺솬);
        public static string 섺솭() => nameof(섺솭);
        public static string 섺솰() => nameof(섺솰);
        public static string 섺솱() => nameof(섺솱);
        public static string 섺솳() => nameof(섺솳);
        public static string 셣() => nameof(셣);
    }
}

namespace 솫
{
    internal static class 솫
    {
        public static string 셋() => nameof(셋);
        public static string 솠() => nameof(솠);
        public static string 솣() => nameof(솣);
    }
}
