// The obfuscator's string table: its strings stay hidden, so each member returns its own name.
namespace a
{
    public static class bn
    {
        public static string 짡짇() => nameof(짡짇);
        public static string 짡짜() => nameof(짡짜);
        public static string 짡쨑() => nameof(짡쨑);
        public static string 짡쨡() => nameof(짡쨡);
        public static string 짡쨰() => nameof(짡쨰);
        public static string 짡쩀() => nameof(짡쩀);
        public static string 짳짆() => nameof(짳짆);
        public static string 짳집() => nameof(짳집);
        public static string 짳짓() => nameof(짳짓);
        public static string 짳짠() => nameof(짳짠);
        public static string 짳짯() => nameof(짳짯);
        public static string 짳짿() => nameof(짳짿);
        public static string 짳쨌() => nameof(짳쨌);
        public static string 짳쨏() => nameof(짳쨏);
        public static string 짳쨐() => nameof(짳쨐);
        public static string 짳쨓() => nameof(짳쨓);
        public static string 짳쨙() => nameof(짳쨙);
        public static string 짳쨠() => nameof(짳쨠);
        public static string 짳쨬() => nameof(짳쨬);
        public static string 짳쨹() => nameof(짳쨹);
        public static string 짳쩂() => nameof(짳쩂);
        public static string 짳쩄() => nameof(짳쩄);
        public static string 짻짊() => nameof(짻짊);
        public static string 짻짌() => nameof(짻짌);
        public static string 짻짏() => nameof(짻짏);
        public static string 짻집() => nameof(짻집);
        public static string 짻짔() => nameof(짻짔);
        public static string 짻징() => nameof(짻징);
        public static string 짻짚() => nameof(짻짚);
        public static string 짻짟() => nameof(짻짟);
        public static string 짻짧() => nameof(짻짧);
        public static string 짻짬() => nameof(짻짬);
        public static string 짻짮() => nameof(짻짮);
        public static string 짻짺() => nameof(짻짺);
        public static string 짻짼() => nameof(짻짼);
        public static string 짻짿() => nameof(짻짿);
        public static string 짻쨏() => nameof(짻쨏);
        public static string 짻쨐() => nameof(짻쨐);
        public static string 짻쨕() => nameof(짻쨕);
        public static string 짻쨙() => nameof(짻쨙);
        public static string 짻쨫() => nameof(짻쨫);
        public static string 짻쨬() => nameof(짻쨬);
        public static string 짻쨱() => nameof(짻쨱);
        public static string 짻쨲() => nameof(짻쨲);
        public static string 짻쨹() => nameof(짻쨹);
        public static string 짻쩂() => nameof(짻쩂);
        public static string 쨣() => nameof(쨣);
        public static string 쩃짒() => nameof(쩃짒);
        public static string 쩃짚() => nameof(쩃짚);
        public static string 쩃짢() => nameof(쩃짢);
        public static string 쩃짪() => nameof(쩃짪);
        public static string 쩃쨊() => nameof(쩃쨊);
        public static string 쩃쨘() => nameof(쩃쨘);
        public static string 쩃쨠() => nameof(쩃쨠);
        public static string 쩃쨤() => nameof(쩃쨤);
        public static string 쩃쨨() => nameof(쩃쨨);
        public static string 쩃쩅() => nameof(쩃쩅);
    }
}
