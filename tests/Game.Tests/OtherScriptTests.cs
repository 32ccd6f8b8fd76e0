/*
 * Exercises small components outside any scene: PanZoom on a generated map, SphereScript,
 * BtnPlayCard12 and the Utility format checks. Each test builds the game objects it needs. It then
 * drives them with simulated mouse, key, scroll and touch input between frame steps and reads back
 * camera, transform or counter values.
 */
using Assets.scripts.Common;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class OtherScriptTests : Harness
{
    /// <summary>A 40 x 20 map sprite with the main camera over its centre, as a map scene holds them.</summary>
    private static (PanZoom pan, Camera camera) Map()
    {
        var cameraObject = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        var map = new GameObject("Map");
        map.AddComponent<SpriteRenderer>().size = new Vector2(40, 20);
        var pan = map.AddComponent<PanZoom>();
        return (pan, cameraObject.GetComponent<Camera>());
    }

    [Fact]
    public void PanZoom_DragPans_WheelAndPinchZoom_InsideTheMap()
    {
        var (pan, camera) = Map();
        // The camera starts at the largest size, 5, so the view is 10 world units tall on the
        // 1080-pixel screen.
        Assert.Equal(5f, camera.orthographicSize);
        Input.Mouse(new Vector3(960, 540), 0, true);
        Player.Step(0.02f);
        Input.Mouse(new Vector3(860, 540), 0);   // drag left by 100 px: the view moves right
        Player.Step(0.02f);
        // 100 px of drag at 10 units per 1080 px moves the camera about 0.926 units.
        Assert.Equal(100 * 10f / 1080, camera.transform.position.x, 3);

        Input.Mouse(new Vector3(0, 540), 0, true);
        Player.Step(0.02f);
        Input.Mouse(new Vector3(-20000, 540), 0);   // far past the edge: the view stops at it
        Player.Step(0.02f);
        // The view's half width is 5 × 16/9 ≈ 8.889 and the map's right edge is at 20, so the
        // camera stops at x ≈ 11.111.
        Assert.Equal(20 - 5 * 1.7777778f, camera.transform.position.x, 3);

        Input.HoldKey(KeyCode.LeftControl, true);
        Input.Scroll(-1);
        Player.Step(0.02f);
        Assert.Equal(5f, camera.orthographicSize);   // already at the largest
        Input.Scroll(1);
        Player.Step(0.02f);
        // One notch with Control held shrinks the size by 0.2, from 5 to 4.8.
        Assert.Equal(4.8f, camera.orthographicSize, 3);
        Input.HoldKey(KeyCode.LeftControl, false);
        Input.Scroll(1);
        Player.Step(0.02f);
        Assert.Equal(4.8f, camera.orthographicSize, 3);   // the wheel alone does not zoom

        Input.Touches(new Touch { position = new Vector2(0, 0), deltaPosition = new Vector2(-100, 0), phase = TouchPhase.Moved },
                      new Touch { position = new Vector2(500, 0), deltaPosition = new Vector2(100, 0), phase = TouchPhase.Moved });
        Player.Step(0.01f);   // fingers 300 px apart move to 500: zoom in by 200 * 0.2 * 0.01
        // The earlier finger positions are position less delta, 100 and 400. The resulting zoom
        // takes the size from 4.8 to 4.4.
        Assert.Equal(4.4f, camera.orthographicSize, 3);
    }

    [Fact]
    public void SphereScript_TurnsEveryFrame()
    {
        var sphere = new GameObject("Sphere", typeof(SphereScript));
        Player.Step(0.02f);
        Player.Step(0.02f);
        // Two frames of 0.02 s leave the sphere at 2 degrees about y.
        Assert.Equal(2f, sphere.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void BtnPlayCard12_ClickOnItsColliderInvokesItsEvent_UnlessInputIsLocked()
    {
        var card = new GameObject("Card12", typeof(BoxCollider2D));
        var button = card.AddComponent<BtnPlayCard12>();
        int clicks = 0;
        button.OnButton_Click = new UnityEngine.Events.UnityEvent();
        button.OnButton_Click.AddListener(() => clicks++);
        Commands.Click("Card12", "left");
        // Commands.Click reaches the card's collider, so its event fires once.
        Assert.Equal(1, clicks);
        Static.Static_RuntimeVariable.LockUserInput = true;
        Commands.Click("Card12", "left");
        // With LockUserInput set, the second click is ignored and the count stays 1.
        Assert.Equal(1, clicks);
    }

    [Fact]
    public void Utility_UrlFormat_NeedsAHostName()
    {
        Assert.True(Utility.CheckIsUrlFormat("http://example.com/path?a=1"));
        // A host name anywhere in the text passes, not only a full URL.
        Assert.True(Utility.CheckIsUrlFormat("see example.org"));
        Assert.False(Utility.CheckIsUrlFormat("no host here"));
        Assert.False(Utility.CheckIsUrlFormat("   "));
        // A null input returns false rather than throwing.
        Assert.False(Utility.CheckIsFormat(@"\d", null));
    }
}
