/*
 * Shows a snapshot on this object's UI Image. TakeScreenShot renders the main camera once into a
 * temporary RenderTexture and copies it into a texture. TakeBlackScreenshot builds an all-black
 * texture of the same size, and DisableSprite hides the image again. Only one screenshot texture
 * is kept at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenshotToSprite : MonoBehaviour
{
    private Camera _camera;

    private Texture2D _screenShot;

    private Image myImage;

    void Start()
    {
        _camera = Camera.main;
        myImage = GetComponent<Image>();
    }

    public void TakeScreenShot()
    {
        int width = Camera.main.pixelWidth;
        int height = Camera.main.pixelHeight;

        // Target with a 16-bit depth buffer; the camera renders into it instead of the screen
        // until targetTexture is reset.
        RenderTexture rt = new RenderTexture(width, height, 16);
        _camera.targetTexture = rt;

        // The last screenshot's texture is released before the next one is made.
        Destroy(_screenShot);
        _screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);

        _camera.Render();
        // ReadPixels copies from the active RenderTexture, so it must be set after Render and
        // before reading. Apply then uploads the copied pixels so the sprite can show them.
        RenderTexture.active = rt;

        _screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        _screenShot.Apply();

        // The camera goes back to the screen and the temporary target is released.
        _camera.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);

        // The sprite covers the whole texture, with its pivot at the bottom-left corner.
        Sprite newSprite = Sprite.Create(_screenShot, new Rect(0, 0, _screenShot.width, _screenShot.height), new Vector2(0, 0));
        newSprite.name = "screenshot_sprite";
        GetComponent<Image>().sprite = newSprite;

        GetComponent<Image>().enabled = true;
    }

    public void DisableSprite()
    {
        GetComponent<Image>().enabled = false;
    }

    public void TakeBlackScreenshot()
    {
        int width = Camera.main.pixelWidth;
        int height = Camera.main.pixelHeight;

        // The last screenshot's texture is released before the next one is made.
        Destroy(_screenShot);
        _screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
        // Every pixel is set one by one, width × height calls, before a single Apply.
        for (int i = 0; i < width; i++)
        {
            for (int j = 0; j < height; j++)
            {
                _screenShot.SetPixel(i, j, Color.black);
            }
        }
        _screenShot.Apply();

        Sprite newSprite = Sprite.Create(_screenShot, new Rect(0, 0, width, height), new Vector2(0, 0));
        newSprite.name = "black_screenshot_sprite";
        GetComponent<Image>().sprite = newSprite;

        GetComponent<Image>().enabled = true;
    }
}
