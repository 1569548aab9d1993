/*
 * Contracts for elements exposing a Unity Transform, dispose and a CacheReturn callback, and for
 * objects finished by string id.
 */
using UnityEngine;


/// <summary>
/// ICacheableElement
/// </summary>
public interface ICacheableElement {
	void dispose();
	Transform rootTransform { get; }
	void setReturnFunction ( CacheReturn < ICacheableElement > pReturnFunction );
}

/// <summary>
/// IBundleable
/// </summary>
interface IBundleable {
	void finishLoad(string pId);
}
