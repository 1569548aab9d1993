/*
 * Keeps top-level elements in a slot array under one container GameObject, where a null slot is
 * free. update advances each element, disposes and clears those flagged doDelete, and renders the
 * rest. addElement fills the first free slot and grows the array in steps of 50 when it is full.
 */
using UnityEngine;

public class ElementManager
{
	private Element[] _elements;

	private string _id;
	private GameObject _container;
	private Transform _containerTransform;

	public ElementManager(string pId)
	{
		_id = pId;

		_container = new GameObject("ElementManager " + _id);
		_containerTransform = _container.transform;

		_elements = new Element[50];
	}


	public void dispose()
	{
		for (int i = 0; i < _elements.Length; i++)
		{
			if (_elements[i] == null)
				continue;

			_elements[i].dispose();
		}

		_elements = null;

		UnityEngine.Object.Destroy(_container);
	}


	public void update(float dt)
	{
		int i = _elements.Length;
		while (i-- > 0)
		{
			if (_elements[i] == null)
				continue;

			_elements[i].update(dt);

			if (_elements[i].doDelete)
			{
				_elements[i].dispose();
				_elements[i] = null;
			}
			else
			{
				_elements[i].render();
				// render already calls applyRenderable, so this second call only refreshes sorting
				// order unless something changed in between.
				_elements[i].applyRenderable();
			}
		}
	}



	// --------------------------------------
	public T addElement<T>(T pElement) where T : Element
	{
		int i = _getFreeElementIndex();

		if (i >= _elements.Length)
			enlargeArrayTo(_elements.Length + 50);

		_elements[i] = pElement;

		pElement.rootTransform.parent = _containerTransform;

		return pElement;
	}



	public void enlargeArrayTo(int pMinAmount)
	{
		// Rounds up to the next multiple of 50 strictly above the request: the 100 asked for by a
		// full 50-slot array becomes 150.
		pMinAmount = ((Mathf.FloorToInt(pMinAmount / 50.0f) + 1) * 50);

		if (_elements.Length >= pMinAmount)
			return;

		Element[] old = _elements;
		_elements = new Element[pMinAmount];

		for (int i = 0; i < old.Length; i++)
		{
			_elements[i] = old[i];
		}

		old = null;

		Debug.Log("[ElementManager](_enlargeArray) Enlarged array to " + _elements.Length);
	}

	private int _getFreeElementIndex()
	{
		for (int i = 0; i < _elements.Length; i++)
		{
			if (_elements[i] == null)
				return i;
		}
	
		return _elements.Length;
	}


	public Element removeElement(Element pElement)
	{
		int i = _elements.Length;
		while (i-- > 0)
		{
			if (_elements[i] == pElement)
			{
				removeElementAt(i);
			}
		}

		return pElement;
	}


	public Element removeElementAt(int pIndex)
	{
		Element element = _elements[pIndex];
		// Only clears the slot; the element is neither disposed nor reparented, so the caller owns
		// it afterwards.
		_elements[pIndex] = null;

		return element;
	}

}
