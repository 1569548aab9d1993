// Stand-in for the UnityEngine rendering types (Unity 4.x): Renderer, SpriteRenderer, Camera,
// Material, Shader, Texture, RenderTexture, Graphics and GUI. They hold values and draw nothing;
// sprite bounds and camera mapping are real.
namespace UnityEngine
{
	/// <summary>
	/// Empty bodies for the Material setters, Graphics.Blit and GUI.Label, where Unity applies
	/// them; Renderer.bounds is zero-sized and isVisible follows activeInHierarchy, not cameras as
	/// in Unity.
	/// </summary>
	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight
	}

	public class Renderer : Component
	{
		public int sortingOrder;
		public int sortingLayerID;
		public string sortingLayerName;
		public Material material;

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}
		public bool isVisible
		{
			get { return gameObject.activeInHierarchy; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		// Stand-in only: the sprite's size in world units at scale 1 (the placeholder art's size).
		public Vector2 size = new Vector2(100, 100);
		public Color color = new Color(1, 1, 1, 1);

		public override Bounds bounds
		{
			get
			{
				Vector3 tScale = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(tScale.x), size.y * Mathf.Abs(tScale.y), 0));
			}
		}
	}

	public class Camera : Behaviour
	{
		private float _aspect;
		private bool _aspectSet;

		public bool orthographic = true;
		public float orthographicSize = 5;
		public RenderTexture targetTexture;

		// Follows the screen until set, as in Unity.
		public float aspect
		{
			get { return _aspectSet ? _aspect : (float)Screen.width / Screen.height; }
			set
			{
				_aspect = value;
				_aspectSet = true;
			}
		}
		public Vector3 ViewportToWorldPoint(Vector3 pPoint)
		{
			Vector3 tPosition = transform.position;
			// The orthographic mapping is used even when orthographic is false, and the camera's
			// rotation is ignored; Unity's honours both.
			return new Vector3(tPosition.x + (pPoint.x * 2 - 1) * orthographicSize * aspect, tPosition.y + (pPoint.y * 2 - 1) * orthographicSize, tPosition.z + pPoint.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 pPoint)
		{
			return ViewportToWorldPoint(new Vector3(pPoint.x / Screen.width, pPoint.y / Screen.height, pPoint.z));
		}
	}

	public class Shader : Object
	{
		private Shader()
		{
		}
	}

	public class Material : Object
	{
		public Shader shader;

		private Material()
		{
		}
		public Material(Shader pShader)
		{
			shader = pShader;
		}
		public void SetFloat(string pName, float pValue)
		{
		}
		public void SetVector(string pName, Vector4 pValue)
		{
		}
		public void SetTexture(string pName, Texture pValue)
		{
		}
	}

	public class Texture : Object
	{
		public int width;
		public int height;

		protected Texture()
		{
		}
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int pWidth, int pHeight, int pDepth)
		{
			width = pWidth;
			height = pHeight;
		}
		public void Release()
		{
		}
		public static RenderTexture GetTemporary(int pWidth, int pHeight)
		{
			return new RenderTexture(pWidth, pHeight, 0);
		}
		public static void ReleaseTemporary(RenderTexture pTexture)
		{
		}
	}

	public static class Graphics
	{
		public static void Blit(RenderTexture pSource, RenderTexture pDestination)
		{
		}
		public static void Blit(RenderTexture pSource, RenderTexture pDestination, Material pMaterial)
		{
		}
	}

	public static class GUI
	{
		public static void Label(Rect pPosition, string pText)
		{
		}
	}
}
