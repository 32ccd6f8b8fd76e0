// Stand-in for the camera QR-code scanner asset: the camera is a flag; the host hands it a decoded
// text (Decode), which it passes on while it works, as the camera does when it reads a code.
using UnityEngine;
using UnityEngine.Events;

public class QRCodeDecodeController : MonoBehaviour
{
    public class CameraDevice
    {
        public bool isPlaying { get; internal set; }
    }

    [System.Serializable]
    public class DecodeEvent : UnityEvent<string> { }

    public CameraDevice e_DeviceController = new CameraDevice();
    [SerializeField] public DecodeEvent DecodeFinished;

    public void StartWork() { e_DeviceController.isPlaying = true; }
    public void StopWork() { e_DeviceController.isPlaying = false; }
    public void Reset() { }

    /// <summary>What the camera reads: passed on while the scanner works.</summary>
    public void Decode(string text)
    {
        if (e_DeviceController.isPlaying)
            DecodeFinished.Invoke(text);
    }
}
