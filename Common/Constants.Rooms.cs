namespace Common
{
    public partial class Constants
    {
        /// <summary>room state: vacant clean (空净)</summary>
        public const string VC = "VC";
        /// <summary>room state: vacant dirty (空脏)</summary>
        public const string VD = "VD";
        /// <summary>room state: occupied clean (住净)</summary>
        public const string OC = "OC";
        /// <summary>room state: occupied dirty (住脏)</summary>
        public const string OD = "OD";
        /// <summary>shown in the room picker for an occupied room (预离, due out); not a room state</summary>
        public const string YL = "YL";
    }
}
