	/*
	 * Base scene object that wraps a Unity GameObject and keeps game-space state apart from it.
	 * _pos holds position, and Renderable holds position, rotation, scale, color and visibility
	 * with dirty tracking. update walks the children and drops deleted ones. render copies a dirty
	 * _pos into the Renderable, and applyRenderable pushes the Renderable to the Transform and
	 * sprite only when something changed. Children are owned, so disposing an element disposes
	 * them too.
	 */
	using UnityEngine;
using System.Collections.Generic;


public class Element
{
	protected WMPoint _pos;
	protected WMPoint _velocity;
	protected Renderable _render;

	protected GameObject _root;
	protected Transform _rootTransform;
	protected Collider[] _colliders;

	protected List<Element> _children;

	protected SpriteRenderer _sprite;
	protected Element _parent;

	protected bool _doDelete;

	protected int _depth;
	protected int _sortingLayer;

	protected Color _color;

	protected float _renderOffsetX;
	protected float _renderOffsetY;
	protected float _renderOffsetZ;

	public Element(ASSET asset = 0,
				   string id = "",
				   float x = 0,
				   float y = 0,
				   float z = 0,
				   float rotX = 0,
				   float rotY = 0,
				   float rotZ = 0,
				   float scale = 1,
				   float scaleX = 0,
				   float scaleY = 0,
				   float scaleZ = 0
				  )
	{
		_pos = new WMPoint(0, 0, 0);
		_velocity = new WMPoint(0, 0, 0);
		_render = new Renderable();
		_children = new List<Element>();

		_root = null;

		_doDelete = false;


		_depth = 0;
		_sortingLayer = 0;


		_renderOffsetX = 0;
		_renderOffsetY = 0;
		_renderOffsetZ = 0;


		// _root must exist before the component lookups below; a subclass override of _buildAsset
		// runs here, before that subclass's own constructor body.
		_buildAsset(id, asset);

		_pos.x = x;
		_pos.y = y;
		_pos.z = z;

		_render.rotationX = rotX;
		_render.rotationY = rotY;
		_render.rotationZ = rotZ;

		_render.scaleX = _render.scaleY = _render.scaleZ = scale;

		_parent = null;

		_color = new Color(1, 1, 1, 1);

		// Per-axis scales override the uniform one only when nonzero: scale 2 with scaleY 3 gives
		// (2, 3, 2).
		if (scaleX != 0)
			_render.scaleX = scaleX;

		if (scaleY != 0)
			_render.scaleY = scaleY;

		if (scaleZ != 0)
			_render.scaleZ = scaleZ;

		_sprite = _root.GetComponent<SpriteRenderer>();

		if (_sprite != null)
		{
			_render.width = _sprite.bounds.size.x;
			_render.height = _sprite.bounds.size.y;
		}
		

		_colliders = _root.GetComponentsInChildren<Collider>();

		_rootTransform = _root.transform;

		_addEventListeners();
	}

	protected virtual void _buildAsset(string pId, ASSET pEnum)
	{
		if (pEnum != 0)
		{
			_root = RalnoTec.instance.assets.getAssetEnum(pEnum);
		}
		else
		{
			// An asset value of 0 means no prefab: a new empty GameObject named after the id, or
			// EmptyObject when the id is empty.
			_root = new GameObject((pId != string.Empty ? pId : "EmptyObject"));
		}
	}
	

	public virtual void dispose()
	{
		_removeEventListeners();

		_pos = null;
		_velocity = null;
		_render = null;

		foreach (Element element in _children)
		{
			element.dispose();
		}
		_children = null;
		
		_parent = null;
		_sprite = null;

		_destroyRoot();
	}

	// -------------------------------------

	public float renderOffsetX
	{
		get { return _renderOffsetX; }
		set { _renderOffsetX = value; }
	}

	public float renderOffsetY
	{
		get { return _renderOffsetY; }
		set { _renderOffsetY = value; }
	}

	public float renderOffsetZ
	{
		get { return _renderOffsetZ; }
		set { _renderOffsetZ = value; }
	}

    
	public WMPoint pos
	{
		get { return _pos; }
		set { _pos = value; }
	}

	public Renderable renderable
	{
		get { return _render; }
	}

	public bool doDelete
	{
		get { return _doDelete; }
		set { _doDelete = value; }
	}

	public GameObject root
	{
		get { return _root; }
	}

	public Transform rootTransform
	{
		get { return _rootTransform; }
	}

	public bool isVisible
	{
		get { return _sprite.isVisible; }
	}

	public int depth
	{
		get { return _depth; }
		set { _depth = value; } // this doesn't actually do anything yet. it might prove useful for elements though, so I set it up if needed.
	}

	public virtual int setSortingLayer(int pLayer)
	{
		if (_sprite != null)
		{
			_sprite.sortingLayerID = pLayer;
			_sortingLayer = pLayer;
		}

		return pLayer;
	}

	public int getRenderDepth()
	{
		if (_sprite == null)
			return 0;

		return _sprite.sortingOrder;
	}

	public int setRenderDepth(int pDepth)
	{
		if (_sprite != null)
		{
			_sprite.sortingOrder = pDepth;
		}

		return pDepth;
	}

	public SpriteRenderer sprite
	{
		get { return _sprite; }
	}

	public Material spriteMaterial
	{
		get
		{
			return _sprite.material;
		}

		set
		{
			_sprite.material = value;
		}
	}

	// --------------------------------------

	protected virtual void _addEventListeners()
	{
	}

	protected virtual void _removeEventListeners()
	{
	}

	protected virtual void _destroyRoot()
	{
		// The root is only deactivated here, not destroyed.
		_root.SetActive(false);
		_root = null;
	}


	public virtual void update(float dt)
	{
		int i = _children.Count;
		// Walks backward so that removing index i does not shift the children still to be visited;
		// deleted children are disposed by removeElementAtIndex.
		while (i-- > 0)
		{
			_children[i].update(dt);

			if (_children[i].doDelete)
				removeElementAtIndex(i);
			else
				_children[i].render();
		}
	}

	// --------------------------------------

	public virtual T addElement<T>(T pElement) where T : Element
	{
		_children.Add(pElement);

		// Parents the child under this root, so the local positions set in applyRenderable are
		// relative to this element.
		pElement.root.transform.parent = _root.transform;
		pElement.root.layer = _root.layer;

		pElement.parent = this;

		return pElement;
	}


	public Element removeElement(Element pElement, bool pDispose = true)
	{
		int i = _children.Count;
		while (i-- > 0)
		{
			// Does not stop at the first match, so every entry equal to pElement is removed.
			if (_children[i] == pElement)
			{
				removeElementAtIndex(i, pDispose);
			}
		}

		return pElement;
	}


	public Element removeElementAtIndex(int pIndex, bool pDispose = true)
	{
		Element element = _children[pIndex];

		_children.RemoveAt(pIndex);

		if (pDispose)
		{
			element.dispose();
		}

		return element;
	}


	protected void _updatePosFromVelocity(float dt)
	{
		_pos.x += _velocity.x * dt;
		_pos.y += _velocity.y * dt;
		_pos.z += _velocity.z * dt;
	}

	// RENDERS ------------------------------

	public virtual void render()
	{
		// Position reaches the Renderable only through here; its setters then mark the Renderable
		// dirty for applyRenderable.
		if (_pos.dirty)
		{
			_render.x = _pos.x;
			_render.y = _pos.y;
			_render.z = _pos.z;
			_pos.dirty = false;
		}

		applyRenderable();
	}


	public Element setColor(float r = 1, float g = 1, float b = 1)
	{
		_render.r = r;
		_render.g = g;
		_render.b = b;

		return this;
	}

	public Element setColorInt(int r = 255, int g = 255, int b = 255)
	{
		// Maps 0–255 to 0–1, so 128 becomes about 0.502.
		return setColor(r / 255.0f, g / 255.0f, b / 255.0f);
	}

	public virtual void applyRenderable()
	{
		if (_sprite != null)
		{
			// Recomputed on every call, even when nothing is dirty: world z 3.7 gives order -3, so
			// larger z draws behind.
			_sprite.sortingOrder = -Mathf.FloorToInt(_rootTransform.position.z);
		}

		if (_render.dirty == false)
			return;
		
		_render.dirty = false;
		// Y is negated so that game-space y grows downward, and rotations are negated too; offsets
		// are added after the flip, so renderOffsetY points up in Unity space.
		_rootTransform.localPosition = new Vector3(_render.x + _renderOffsetX, -_render.y + _renderOffsetY, _render.z + _renderOffsetZ);
		_rootTransform.localRotation = Quaternion.Euler(new Vector3(-_render.rotationX, -_render.rotationY, -_render.rotationZ));
		_rootTransform.localScale = new Vector3(_render.scaleX, _render.scaleY, _render.scaleZ);

		_color.r = _render.r;
		_color.g = _render.g;
		_color.b = _render.b;
		_color.a = _render.alpha;

		if (_parent != null)
		{
			// Effective alpha is this element's alpha times the parent's stored alpha, so 0.5
			// under a parent at 0.5 shows at 0.25.
			_color.a *= _parent.renderable.alpha;
		}

		foreach (Element child in _children)
		{
			// Marked dirty so that children pick up the new parent alpha on their next
			// applyRenderable.
			child.renderable.dirty = true;
		}

		_applyColor();


		if (_root != null)
		{
			// Toggles the whole root GameObject, so hiding an element hides its children too.
			_root.SetActive(_render.visible);
		}
	}

	protected virtual void _applyColor()
	{
		if (_sprite != null)
		{
			_sprite.color = _color;
		}
	}

	public void renderChildren()
	{
		int i = _children.Count;
		while (i-- > 0)
		{
			_children[i].render();
			_children[i].renderChildren();
		}
	}


	public Element parent
	{
		get { return _parent; }
		set { _parent = value; }
	}
}
