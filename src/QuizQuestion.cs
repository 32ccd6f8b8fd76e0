/*
 * Shows a question as fifteen Image slots, each filled from one shape code cut out of a string of
 * at least 23 characters. Codes alternate between two and one characters wide.
 * Static_Function.ShapeImageIndexByShapeCode turns each code into an index into imageList30. The
 * blank sprite fills every slot at Start, on null or empty input, and whenever any step throws.
 * QuizGridItem calls SetQuestion with the record's question string.
 */
using Static;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Quiz Question card
/// </summary>
public class QuizQuestion : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Shape List
    /// </summary>
    [SerializeField]
    private List<Image> shapeList15;

    /// <summary>
    /// Image List
    /// </summary>
    [SerializeField]
    private List<Sprite> imageList30;

    /// <summary>
    /// Blank Sprite
    /// </summary>
    [SerializeField]
    private Sprite blankSprite;

    #endregion

    #region Unity Methods

    /// <summary>
    /// Initialized
    /// </summary>
    private void Start()
    {
        // Start runs once, when the component is first enabled, so a SetQuestion made before then
        // is overwritten with blanks. shapeList15 must have at least fifteen entries.
        this.shapeList15[0].sprite = this.blankSprite;
        this.shapeList15[1].sprite = this.blankSprite;
        this.shapeList15[2].sprite = this.blankSprite;
        this.shapeList15[3].sprite = this.blankSprite;
        this.shapeList15[4].sprite = this.blankSprite;
        this.shapeList15[5].sprite = this.blankSprite;
        this.shapeList15[6].sprite = this.blankSprite;
        this.shapeList15[7].sprite = this.blankSprite;
        this.shapeList15[8].sprite = this.blankSprite;
        this.shapeList15[9].sprite = this.blankSprite;
        this.shapeList15[10].sprite = this.blankSprite;
        this.shapeList15[11].sprite = this.blankSprite;
        this.shapeList15[12].sprite = this.blankSprite;
        this.shapeList15[13].sprite = this.blankSprite;
        this.shapeList15[14].sprite = this.blankSprite;

    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Set Question data
    /// </summary>
    /// <param name="data">Data</param>
    public void SetQuestion(string data)
    {
        try
        {
            // A null or empty question shows fifteen blank slots.
            if (string.IsNullOrEmpty(data))
            {
                this.shapeList15[0].sprite = this.blankSprite;
                this.shapeList15[1].sprite = this.blankSprite;
                this.shapeList15[2].sprite = this.blankSprite;
                this.shapeList15[3].sprite = this.blankSprite;
                this.shapeList15[4].sprite = this.blankSprite;
                this.shapeList15[5].sprite = this.blankSprite;
                this.shapeList15[6].sprite = this.blankSprite;
                this.shapeList15[7].sprite = this.blankSprite;
                this.shapeList15[8].sprite = this.blankSprite;
                this.shapeList15[9].sprite = this.blankSprite;
                this.shapeList15[10].sprite = this.blankSprite;
                this.shapeList15[11].sprite = this.blankSprite;
                this.shapeList15[12].sprite = this.blankSprite;
                this.shapeList15[13].sprite = this.blankSprite;
                this.shapeList15[14].sprite = this.blankSprite;
            }
            else
            {
                // Offsets run 0, 2, 3, 5, 6 and on up to 21: even-numbered slots read two
                // characters and odd slots read one, so every three characters hold one pair of
                // codes. For example, slot 4 reads characters 6–7 and slot 5 reads character 8.
                // The last code ends at index 22.
                this.shapeList15[0].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(0, 2))];
                this.shapeList15[1].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(2, 1))];
                this.shapeList15[2].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(3, 2))];
                this.shapeList15[3].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(5, 1))];
                this.shapeList15[4].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(6, 2))];
                this.shapeList15[5].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(8, 1))];
                this.shapeList15[6].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(9, 2))];
                this.shapeList15[7].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(11, 1))];
                this.shapeList15[8].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(12, 2))];
                this.shapeList15[9].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(14, 1))];
                this.shapeList15[10].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(15, 2))];
                this.shapeList15[11].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(17, 1))];
                this.shapeList15[12].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(18, 2))];
                this.shapeList15[13].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(20, 1))];
                this.shapeList15[14].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(21, 2))];
            }
        }
        catch (Exception)
        {
            // A string shorter than 23 characters (Substring out of range) or an index outside
            // imageList30 lands here. All fifteen slots are blanked, including any already set
            // before the throw.
            this.shapeList15[0].sprite = this.blankSprite;
            this.shapeList15[1].sprite = this.blankSprite;
            this.shapeList15[2].sprite = this.blankSprite;
            this.shapeList15[3].sprite = this.blankSprite;
            this.shapeList15[4].sprite = this.blankSprite;
            this.shapeList15[5].sprite = this.blankSprite;
            this.shapeList15[6].sprite = this.blankSprite;
            this.shapeList15[7].sprite = this.blankSprite;
            this.shapeList15[8].sprite = this.blankSprite;
            this.shapeList15[9].sprite = this.blankSprite;
            this.shapeList15[10].sprite = this.blankSprite;
            this.shapeList15[11].sprite = this.blankSprite;
            this.shapeList15[12].sprite = this.blankSprite;
            this.shapeList15[13].sprite = this.blankSprite;
            this.shapeList15[14].sprite = this.blankSprite;
        }


    }

    #endregion
}
