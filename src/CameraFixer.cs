/*
 * Sizes an orthographic camera so a reference sprite exactly fills the view height at a 16:9
 * aspect, then records the visible world edges and size for other scripts. Awake centres the
 * camera, measures the view, scales it and measures again, so the public edge fields hold final
 * values only after Awake.
 */
using UnityEngine;

public class CameraFixer : MonoBehaviour
{
    [Header("Camera Fixer")]
    public Camera cameraComponent;
    public GameObject referenceTarget;
    public SpriteRenderer referenceSprite;
    [Header("GameStatic")]
    public float worldScreenLeft;
    [Header("GameStatic")]
    public float worldScreenRight;
    [Header("GameStatic")]
    public float worldScreenTop;
    [Header("GameStatic")]
    public float worldScreenBottom;
    public float worldScreenWidth;
    public float worldScreenHeight;

    static CameraFixer _self;
    public static CameraFixer Reference
    {
        get
        {
            return _self;
        }
    }
    void Awake()
    {
        // Singleton assigned in Awake so that Start methods elsewhere can read the screen edges
        // through Reference.
        _self = this;
        //Fixing camera ratio according to background sprite.
        cameraComponent.aspect = 16 / 9.0f;
        // Places the camera 3 units back along z from the target, centred on it in x and y.
        cameraComponent.transform.position = referenceTarget.transform.position - Vector3.forward * 3f;
        float reference_height;
        float result;
        reference_height = referenceSprite.bounds.max.y - referenceSprite.bounds.min.y;
        // The corners are read through Camera.main, so the resize fits the sprite only when
        // cameraComponent is the main camera.
        worldScreenHeight = Mathf.Abs(Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0)).y - Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0f)).y);
        result = reference_height / worldScreenHeight;
        // Orthographic size is half the view height, so scaling it by sprite height over view
        // height makes them equal: a 10-unit sprite in an 8-unit view gives 1.25, and size 4
        // becomes 5.
        cameraComponent.orthographicSize *= result;

        // Corners are read again after resizing, so the stored edges describe the final view.
        Vector3 worldScreenTopRight = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0));
        Vector3 worldScreenBottomLeft = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0f));
        worldScreenRight = worldScreenTopRight.x;
        worldScreenTop = worldScreenTopRight.y;

        worldScreenLeft = worldScreenBottomLeft.x;
        worldScreenBottom = worldScreenBottomLeft.y;

        worldScreenHeight = Mathf.Abs(worldScreenTopRight.y - worldScreenBottomLeft.y);
        worldScreenWidth = Mathf.Abs(worldScreenTopRight.x - worldScreenBottomLeft.x);

    }

}
