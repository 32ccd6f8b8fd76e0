/*
 * Shows one suggestion as seven Image slots, filled the same way as QuizQuestion: each shape code
 * is looked up through Static_Function.ShapeImageIndexByShapeCode into imageList30. Strings longer
 * than ten characters use the full seven-code layout. Shorter ones fill three slots and blank the
 * rest. QuizGridItem passes each of its ten shuffled strings here.
 */
using Static;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Quiz Suggestion
/// </summary>
public class QuizSuggestion : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Shape List
    /// </summary>
    [SerializeField]
    private List<Image> shapeList7;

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
        // Slots start blank; shapeList7 must have at least seven entries.
        this.shapeList7[0].sprite = this.blankSprite;
        this.shapeList7[1].sprite = this.blankSprite;
        this.shapeList7[2].sprite = this.blankSprite;
        this.shapeList7[3].sprite = this.blankSprite;
        this.shapeList7[4].sprite = this.blankSprite;
        this.shapeList7[5].sprite = this.blankSprite;
        this.shapeList7[6].sprite = this.blankSprite;
    }
    #endregion

    #region Public Methods

    /// <summary>
    /// Set Suggestion data
    /// </summary>
    /// <param name="data">Data</param>
    public void SetSuggession(string data)
    {
        try
        {
            if (string.IsNullOrEmpty(data))
            {
                // A null or empty suggestion shows seven blank slots.
                this.shapeList7[0].sprite = this.blankSprite;
                this.shapeList7[1].sprite = this.blankSprite;
                this.shapeList7[2].sprite = this.blankSprite;
                this.shapeList7[3].sprite = this.blankSprite;
                this.shapeList7[4].sprite = this.blankSprite;
                this.shapeList7[5].sprite = this.blankSprite;
                this.shapeList7[6].sprite = this.blankSprite;
            }
            else
            {
                if (data.Length > 10)
                {
                    // With more than ten characters, codes sit at offsets 0, 2, 3, 5, 6, 8 and 9,
                    // alternating two and one characters wide. The last code ends at index 10, so
                    // eleven characters are enough.
                    this.shapeList7[0].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(0, 2))];
                    this.shapeList7[1].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(2, 1))];
                    this.shapeList7[2].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(3, 2))];
                    this.shapeList7[3].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(5, 1))];
                    this.shapeList7[4].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(6, 2))];
                    this.shapeList7[5].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(8, 1))];
                    this.shapeList7[6].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(9, 2))];
                }
                else
                {
                    // Ten characters or fewer fill three slots, and the third takes everything
                    // after index 2. Length 5 reads Substring(3, 2); length 3 passes an empty
                    // string; length 2 or less throws and reaches the catch.
                    this.shapeList7[0].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(0, 2))];
                    this.shapeList7[1].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(2, 1))];
                    this.shapeList7[2].sprite = this.imageList30[Static_Function.ShapeImageIndexByShapeCode(data.Substring(3, data.Length - 3))];
                    this.shapeList7[3].sprite = this.blankSprite;
                    this.shapeList7[4].sprite = this.blankSprite;
                    this.shapeList7[5].sprite = this.blankSprite;
                    this.shapeList7[6].sprite = this.blankSprite;
                }
            }
        }
        catch (Exception)
        {
            // Any throw, whether from Substring or from an index outside imageList30, blanks all
            // seven slots, including those set before the error.
            this.shapeList7[0].sprite = this.blankSprite;
            this.shapeList7[1].sprite = this.blankSprite;
            this.shapeList7[2].sprite = this.blankSprite;
            this.shapeList7[3].sprite = this.blankSprite;
            this.shapeList7[4].sprite = this.blankSprite;
            this.shapeList7[5].sprite = this.blankSprite;
            this.shapeList7[6].sprite = this.blankSprite;
        }
    }

    #endregion
}
