/*
 * Runs the camera image through one cached shader material each frame, after feeding it scaled
 * noise and offset values, a seed and a tint. Materials are built on first use, one per shader,
 * and destroyed when the component is disabled.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Camera))]
[AddComponentMenu("Image Effects/Noise/VHS")]
public class VHSShaderEffect : MonoBehaviour
{
    public Shader vhsShader;
    [Range(-1, 10)]
    public float Static = 1;
    [Range(-10, 10)]
    public float Offset;
    [Range(0, 2)]
    public float secondTintR;
    [Range(0, 2)]
    public float secondTintG;
    [Range(0, 2)]
    public float secondTintB;

    /// 指定したシェーダのマテリアルを返します。
    /// マテリアルは必要になった時点で作成されます。
    Dictionary<Shader, Material> __mat;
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

            __mat = null;
        }
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        var material = getMat(vhsShader);
        // The inspector values are scaled down: Static 1 becomes 0.0015, so its -1 to 10 range
        // maps to -0.0015 to 0.015.
        material.SetFloat("_Static", Static * 0.0015f);
        // Offset 10 becomes 0.1, so its range maps to -0.1 to 0.1.
        material.SetFloat("_Offset", Offset * 0.01f);
        // A seed is requested again on every rendered frame.
        material.SetFloat("_Seed", RalnoTec.instance.random.random(string.Empty));
        material.SetVector("_Tint", new Vector4(secondTintR, secondTintG, secondTintB, 1));
        Graphics.Blit(source, destination, material);
    }
}
