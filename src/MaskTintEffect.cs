/*
 * Applies a two-pass camera image effect: the source is tinted by one shader into a temporary
 * buffer, then a mask shader combines the source, that tinted copy and a 256x256 mask texture, and
 * the result is copied to the destination. Two cameras both render into that mask texture, which
 * Start creates and OnDestroy releases. Materials are built lazily, one per shader, and kept until
 * the component is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("Image Effects/Noise/MaskTint")]
public class MaskTintEffect : MonoBehaviour
{
    public Shader tintShader;
    public Shader maskShader;
    public Camera maskWorldCamera;
    public Camera maskStaticCamera;
    [Range(-1, 1)]
    public float tintR;
    [Range(-1, 1)]
    public float tintG;
    [Range(-1, 1)]
    public float tintB;

    public bool invertMask;
    public bool mirrorMask;

    RenderTexture _maskBuffer;
    float _pixelScale;

    /// 指定したシェーダのマテリアルを返します。
    /// マテリアルは必要になった時点で作成されます。
    Dictionary<Shader, Material> __mat;
    /// <summary>
    /// HideAndDontSave keeps the cached materials out of the hierarchy and out of scene saves, so
    /// OnDisable has to destroy them explicitly.
    /// </summary>
    Material getMat(Shader pShader)
    {
        if (__mat == null)
        {
            __mat = new Dictionary<Shader, Material>();
        }

        if (!__mat.ContainsKey(pShader))
        {
            __mat.Add(pShader, new Material(pShader));
            __mat[pShader].hideFlags = HideFlags.HideAndDontSave;
        }

        return __mat[pShader];
    }

    void Start()
    {
        _maskBuffer = new RenderTexture(256, 256, 0);
        maskWorldCamera.targetTexture = _maskBuffer;
        // Each mask camera takes the aspect of the Camera on its parent transform, so it must sit
        // under a camera; this keeps the mask framed like the parent view even though the buffer
        // is square.
        maskWorldCamera.aspect = maskWorldCamera.transform.parent.GetComponent<Camera>().aspect;
        // Both cameras share one target, so the static camera draws into the same mask texture as
        // the world camera.
        maskStaticCamera.targetTexture = _maskBuffer;
        maskStaticCamera.aspect = maskStaticCamera.transform.parent.GetComponent<Camera>().aspect;
    }

    void Update()
    {
    }

    /// 各種リソースを解放します。
    void OnDisable()
    {
        if (__mat != null)
        {
            foreach (Material mat in __mat.Values)
            {
                DestroyImmediate(mat);
            }

            // Clearing the cache lets getMat build fresh materials if the component is enabled
            // again.
            __mat = null;
        }
    }

    void OnDestroy()
    {
        // The buffer is created only in Start, so destroying before Start has run would find it
        // null.
        _maskBuffer.Release();
        DestroyImmediate(_maskBuffer);
    }

    /// <summary>
    /// The mask pass reads _FilterTex and writes to a second temporary; the result is then copied to
    /// the destination before the temporaries are returned.
    /// </summary>
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        var material = getMat(tintShader);
        RenderTexture filterBuffer = RenderTexture.GetTemporary(source.width, source.height);

        // Alpha is fixed at 1; for example, tintR 0.5 with tintG and tintB at 0 passes (0.5, 0, 0,
        // 1).
        material.SetVector("_Tint", new Vector4(tintR, tintG, tintB, 1));
        Graphics.Blit(source, filterBuffer, material);

        material = getMat(maskShader);
        material.SetTexture("_MaskTex", _maskBuffer);
        material.SetTexture("_FilterTex", filterBuffer);
        // The flags are passed as floats, 1 for true and 0 for false.
        material.SetFloat("_InvertMask", invertMask ? 1 : 0);
        material.SetFloat("_MirrorMask", mirrorMask ? 1 : 0);
        RenderTexture resultBuffer = RenderTexture.GetTemporary(source.width, source.height);
        Graphics.Blit(source, resultBuffer, material);

        Graphics.Blit(resultBuffer, destination);
        // Both temporaries are released only after the final copy, since resultBuffer is read by
        // that copy.
        RenderTexture.ReleaseTemporary(resultBuffer);
        RenderTexture.ReleaseTemporary(filterBuffer);
    }
}
