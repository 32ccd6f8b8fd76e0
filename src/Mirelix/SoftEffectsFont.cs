/*
 * Declares a MonoBehaviour base class with a static debuglog switch, and a font component derived
 * from it that holds a source font, a second font and two naming strings.
 */
using UnityEngine;


namespace Mirelix
{
    public class SoftEffects : MonoBehaviour
    {
        /// <summary>
        /// Because this field is static, one value applies to every SoftEffects instance and every
        /// subclass.
        /// </summary>
        public static bool debuglog;
    }

    /// <summary>
    /// ExecuteInEditMode lets the component run in the editor, and DisallowMultipleComponent allows
    /// only one of it per GameObject.
    /// </summary>
    [ExecuteInEditMode, AddComponentMenu("UI/Effects/SoftEffectsFont", 14), DisallowMultipleComponent]
    public class SoftEffectsFont : SoftEffects
    {
        [SerializeField]
        Font SourceFont = null;
        [SerializeField]
        Font SoftFont;
        private string SEFontSubFolderSufix = "_SEFont_0";
        string key = "_se_rep";
    }
}
