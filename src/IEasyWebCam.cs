/*
 * Contract for a camera source that exposes its live frame as a Texture2D, with calls to start,
 * stop, refresh the image, take a photo and set focus, flash, torch and orientation.
 */
using UnityEngine;
using UnityEngine.UI;

public interface IEasyWebCam
{
    Texture2D WebCamPreview { get; }

    int previewWidth { get; set; }

    int previewHeight { get; set; }

    bool IsPlaying { get; }

    void Init();

    void Play();

    void Stop();

    void UpdateImage();

    void setPreviewResolution(int width, int height);

    void TakePhoto();

    void setFocusMode(int paramode);

    void setFlashMode(int paramode);

    void setTorchMode(bool paramode);

    void setOrientation(int paramode);

    int getEnterFrame();

    bool isCameraUsable();

    void OnPause(bool paused);

    void Release();

    void SwitchCamera(int mode);

    void tapFocus();


}
