/*
 * Image effect that copies the frame into a smaller temporary texture, runs BlurMaterial over it
 * Iterations times, then stretches the result back to the screen.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BoxBlur : MonoBehaviour
{
    public Material BlurMaterial;
    [Range(0, 50)]
    public int Iterations;
    [Range(0, 10)]
    public int DownRes;

    void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        // Each DownRes step halves the size, so 1920 >> 2 is 480; with Iterations 0 the frame is
        // only downscaled and scaled back up.
        int width = src.width >> DownRes;
        int heigth = src.height >> DownRes;
        RenderTexture rtSource = RenderTexture.GetTemporary(width, heigth);
        Graphics.Blit(src, rtSource);
        for (int i = 0; i < Iterations; i++)
        {
            RenderTexture temp = RenderTexture.GetTemporary(width, heigth);
            Graphics.Blit(rtSource, temp, BlurMaterial);
            RenderTexture.ReleaseTemporary(rtSource);
            rtSource = temp;
        }
        Graphics.Blit(rtSource, dst);
        RenderTexture.ReleaseTemporary(rtSource);
    }
}
