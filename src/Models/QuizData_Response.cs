/*
 * Delivers the quiz rounds of one draw and series as a list, one QuizData per round, each told
 * apart by SerialID and timed by QuizTime.
 */
using System;
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// Quiz rounds of a draw and series.
    /// </summary>
    public class QuizData_Response : ResponseBase
    {
        public List<QuizData> datalist { get; set; }

        /// <summary>
        /// One round: two questions of shape codes, the hint shapes (four shown, six hidden), the
        /// ten options of each question and, once declared, the correct options and their combination.
        /// </summary>
        public class QuizData
        {
            public int SerialID { get; set; }
            public DateTime QuizTime { get; set; }
            public string Quiz_A { get; set; }
            public string Quiz_B { get; set; }
            /// <summary>
            /// Shape codes here, in Quiz_A and Quiz_B and in the HideVal fields can be mapped with
            /// Static_Function.ShapeImageIndexByShapeCode: "7" gives 7, "A3" gives 10 + 0×10 + 3 =
            /// 13, "B3" gives 23, and an unknown code throws.
            /// </summary>
            public string Shape_1 { get; set; }
            public string Shape_2 { get; set; }
            public string Shape_3 { get; set; }
            public string Shape_4 { get; set; }
            public string HideVal_S5 { get; set; }
            public string HideVal_S6 { get; set; }
            public string HideVal_S7 { get; set; }
            public string HideVal_S8 { get; set; }
            public string HideVal_S9 { get; set; }
            public string HideVal_S10 { get; set; }
            /// <summary>
            /// Each question has ten options, suffixed 0 to 9; they are decimal, so values compare
            /// exactly.
            /// </summary>
            public decimal Option_A0 { get; set; }
            public decimal Option_A1 { get; set; }
            public decimal Option_A2 { get; set; }
            public decimal Option_A3 { get; set; }
            public decimal Option_A4 { get; set; }
            public decimal Option_A5 { get; set; }
            public decimal Option_A6 { get; set; }
            public decimal Option_A7 { get; set; }
            public decimal Option_A8 { get; set; }
            public decimal Option_A9 { get; set; }
            public decimal Option_B0 { get; set; }
            public decimal Option_B1 { get; set; }
            public decimal Option_B2 { get; set; }
            public decimal Option_B3 { get; set; }
            public decimal Option_B4 { get; set; }
            public decimal Option_B5 { get; set; }
            public decimal Option_B6 { get; set; }
            public decimal Option_B7 { get; set; }
            public decimal Option_B8 { get; set; }
            public decimal Option_B9 { get; set; }
            public int PointRank { get; set; }
            public bool IsResultDeclared { get; set; }
            /// <summary>
            /// CorrectOption_A and CorrectOption_B default to 0, which is also a valid option
            /// suffix (Option_A0), so read them only when IsResultDeclared is true.
            /// </summary>
            public int CorrectOption_A { get; set; }
            public int CorrectOption_B { get; set; }
            public string Combination { get; set; }
        }
    }
}
