/*
 * Captures the screen as a preview image when a Horses object first collides with this object's
 * collider, then ignores further hits until ResetPreview re-arms it. ResetPreview also disables
 * the collider, and a coroutine re-enables it two seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HorseFinishCapture : MonoBehaviour
{
    [SerializeField]
    Image previewWindow;
    [SerializeField]
    Image previewImage;

    bool IsFinished;
    Texture2D screenCapture;

    private void OnEnable()
    {
        // Sized to the screen when the object is enabled and reused by every capture.
        screenCapture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        previewWindow.gameObject.SetActive(false);
        boxCollider2D = GetComponent<BoxCollider2D>();
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // IsFinished limits this to one capture per reset; collisions from objects without Horses
        // never trigger it.
        if (collision.gameObject.GetComponent<Horses>() != null && IsFinished == false)
        {
            StartCoroutine(CaptureImage());
            IsFinished = true;
        }
    }

    public void ResetPreview()
    {
        if (boxCollider2D == null)
        {
            boxCollider2D = GetComponent<BoxCollider2D>();
        }

        IsFinished = false;
        previewImage.sprite = null;
        previewWindow.gameObject.SetActive(false);
        if (boxCollider2D != null)
        {
            boxCollider2D.enabled = false;
        }
        StartCoroutine(ActiveRigidbody());

    }

    public void HidePreview()
    {
        previewWindow.gameObject.SetActive(false);
    }

    BoxCollider2D boxCollider2D;
    private IEnumerator ActiveRigidbody()
    {
        yield return new WaitForSeconds(2f);
        if (boxCollider2D != null)
        {
            boxCollider2D.enabled = true;
        }
    }
    private IEnumerator CaptureImage()
    {
        // Waiting for the end of the frame lets ReadPixels copy the fully rendered screen.
        yield return new WaitForEndOfFrame();

        Rect region = new Rect(0, 0, Screen.width, Screen.height);

        screenCapture.ReadPixels(region, 0, 0, false);
        screenCapture.Apply();

        // Each capture builds a new sprite over the shared texture, centred, at 100 pixels per
        // unit.
        Sprite previewSprite = Sprite.Create(screenCapture, new Rect(0, 0, screenCapture.width, screenCapture.height), new Vector2(0.5f, 0.5f), 100);

        previewWindow.gameObject.SetActive(true);
        previewImage.sprite = previewSprite;
    }
}
