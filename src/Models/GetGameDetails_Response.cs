/*
 * Holds the server's answer about one game: which game and game type it is, the name and time of
 * its current draw, the server's own clock, and a list of earlier draws' results. ID, Status and
 * Message come from ResponseBase, so a caller can read Status before relying on the rest. Every
 * member is a get/set auto-property with no logic, and the reference-typed members, the strings
 * and the list, are null until something sets them.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// The current draw of a game with the server time and the latest results.
    /// </summary>
    public class GetGameDetails_Response : ResponseBase
    {
        /// <summary>
        /// GameID names one game, while GameTypeID is the kind of int that
        /// Static_FixedVariable.SceneNameByGameTypeID turns into a scene name.
        /// </summary>
        public int GameID { get; set; }
        public int GameTypeID { get; set; }
        public string GameName { get; set; }
        public string DrawName { get; set; }
        /// <summary>
        /// DrawTime and CurrentTime arrive in the same response, so the time left to the draw can
        /// be taken on the server's clock rather than the device's: a DrawTime of 10:15:00 with a
        /// CurrentTime of 10:14:30 leaves 30 seconds.
        /// </summary>
        public DateTime DrawTime { get; set; }
        public DateTime CurrentTime { get; set; }
        /// <summary>
        /// There is no initializer, so the list is null rather than empty when nothing fills it;
        /// check it before iterating.
        /// </summary>
        public List<OldResult> OldResultList { get; set; }

        /// <summary>
        /// A past draw's result; a multi-series game fills R_00 to R_99.
        /// </summary>
        public class OldResult
        {
            /// <summary>
            /// Result is text, so a value such as "00" keeps its leading zero and stays distinct
            /// from "0", as Static_Function.RouletteColorByResult expects.
            /// </summary>
            public string Result { get; set; }
            /// <summary>
            /// Here the multiplier is called Multiply and is a string, whereas
            /// GetRecentResult_Response and GetResult_Response name it JackpotMultiply.
            /// </summary>
            public string Multiply { get; set; }
            public string DrawName { get; set; }
            public DateTime DrawTime { get; set; }
            /// <summary>
            /// The hundred series results are separate properties with no indexer or array, so code
            /// that walks them must name each one or reach them by reflection; R_07 is the eighth,
            /// after R_00 to R_06, and each is null until set.
            /// </summary>
            public string R_00 { get; set; }
            public string R_01 { get; set; }
            public string R_02 { get; set; }
            public string R_03 { get; set; }
            public string R_04 { get; set; }
            public string R_05 { get; set; }
            public string R_06 { get; set; }
            public string R_07 { get; set; }
            public string R_08 { get; set; }
            public string R_09 { get; set; }
            public string R_10 { get; set; }
            public string R_11 { get; set; }
            public string R_12 { get; set; }
            public string R_13 { get; set; }
            public string R_14 { get; set; }
            public string R_15 { get; set; }
            public string R_16 { get; set; }
            public string R_17 { get; set; }
            public string R_18 { get; set; }
            public string R_19 { get; set; }
            public string R_20 { get; set; }
            public string R_21 { get; set; }
            public string R_22 { get; set; }
            public string R_23 { get; set; }
            public string R_24 { get; set; }
            public string R_25 { get; set; }
            public string R_26 { get; set; }
            public string R_27 { get; set; }
            public string R_28 { get; set; }
            public string R_29 { get; set; }
            public string R_30 { get; set; }
            public string R_31 { get; set; }
            public string R_32 { get; set; }
            public string R_33 { get; set; }
            public string R_34 { get; set; }
            public string R_35 { get; set; }
            public string R_36 { get; set; }
            public string R_37 { get; set; }
            public string R_38 { get; set; }
            public string R_39 { get; set; }
            public string R_40 { get; set; }
            public string R_41 { get; set; }
            public string R_42 { get; set; }
            public string R_43 { get; set; }
            public string R_44 { get; set; }
            public string R_45 { get; set; }
            public string R_46 { get; set; }
            public string R_47 { get; set; }
            public string R_48 { get; set; }
            public string R_49 { get; set; }
            public string R_50 { get; set; }
            public string R_51 { get; set; }
            public string R_52 { get; set; }
            public string R_53 { get; set; }
            public string R_54 { get; set; }
            public string R_55 { get; set; }
            public string R_56 { get; set; }
            public string R_57 { get; set; }
            public string R_58 { get; set; }
            public string R_59 { get; set; }
            public string R_60 { get; set; }
            public string R_61 { get; set; }
            public string R_62 { get; set; }
            public string R_63 { get; set; }
            public string R_64 { get; set; }
            public string R_65 { get; set; }
            public string R_66 { get; set; }
            public string R_67 { get; set; }
            public string R_68 { get; set; }
            public string R_69 { get; set; }
            public string R_70 { get; set; }
            public string R_71 { get; set; }
            public string R_72 { get; set; }
            public string R_73 { get; set; }
            public string R_74 { get; set; }
            public string R_75 { get; set; }
            public string R_76 { get; set; }
            public string R_77 { get; set; }
            public string R_78 { get; set; }
            public string R_79 { get; set; }
            public string R_80 { get; set; }
            public string R_81 { get; set; }
            public string R_82 { get; set; }
            public string R_83 { get; set; }
            public string R_84 { get; set; }
            public string R_85 { get; set; }
            public string R_86 { get; set; }
            public string R_87 { get; set; }
            public string R_88 { get; set; }
            public string R_89 { get; set; }
            public string R_90 { get; set; }
            public string R_91 { get; set; }
            public string R_92 { get; set; }
            public string R_93 { get; set; }
            public string R_94 { get; set; }
            public string R_95 { get; set; }
            public string R_96 { get; set; }
            public string R_97 { get; set; }
            public string R_98 { get; set; }
            public string R_99 { get; set; }
        }
    }
}
