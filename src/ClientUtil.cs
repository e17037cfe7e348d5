using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security;
using LitJson;

/// <summary>
/// Client util.
/// </summary>
public class ClientUtil : MonoBehaviour {
	
	/// <summary>
	/// Attachs the game object.
	/// </summary>
	/// <param name="attachObjectTrans">Attach object trans.</param>
	/// <param name="parentObjectTrans">Parent object trans.</param>
	/// <param name="isResetPosition">If set to <c>true</c> is reset position.</param>
	public static void AttachGameObject (Transform attachObjectTrans, Transform parentObjectTrans, bool isResetPosition = true) {
		// Returns without reparenting if either transform is null.
		if(null == parentObjectTrans || null == attachObjectTrans)
			return;
		
		// Assigning parent keeps the world pose, so local values change; the reset below snaps the
		// child onto the parent's origin with identity rotation and unit scale.
		attachObjectTrans.parent = parentObjectTrans;
		if (isResetPosition) {
			attachObjectTrans.localRotation = Quaternion.identity;
			attachObjectTrans.localPosition = Vector3.zero;
			attachObjectTrans.localScale = Vector3.one;
		}
	}
	
	/// <summary>
	/// Finds the name of the child by.
	/// </summary>
	/// <returns>The child by name.</returns>
	/// <param name="objectName">Object name.</param>
	/// <param name="targetObject">Target object.</param>
	public static Transform FindChildByName (string objectName, Transform targetObject) {
		// Depth-first search: the node itself is checked before its children, and the first match
		// in child order wins. Returns null if nothing in the subtree has the name.
		if (targetObject.name == objectName) {
			return targetObject.transform;
		}
		
		foreach (Transform child in targetObject) {
			var result = FindChildByName( objectName, child );
			if (null != result)
				return result;
		}
		return null;
	}

	/// <summary>
	/// Finds the parents by type.
	/// </summary>
	/// <returns>The parents by type.</returns>
	/// <param name="targetObject">Target object.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T FindParentsByType<T>(Transform targetObject)
	{	
		T component = targetObject.GetComponentInParent<T>();
		if(null == component && null != targetObject.parent)
			FindParentsByType<T>(targetObject.parent);
		else
			return component;
		
		return component;
	}

	/// <summary>
	/// Gets the rot from vectors.
	/// </summary>
	/// <returns>The rot from vectors.</returns>
	/// <param name="posStart">Position start.</param>
	/// <param name="posEnd">Position end.</param>
	public static Quaternion GetRotFromVectors (Vector3 posStart, Vector3 posEnd) {
		// Atan2(dx, dy) measures from +Y toward +X and ignores z. For example, start (0,0,0) and
		// end (1,0,0) give 90, so the result is a yaw of -90 degrees.
		float angle = Mathf.Atan2 (posEnd.x - posStart.x, posEnd.y - posStart.y) * Mathf.Rad2Deg;
		return Quaternion.Euler (0, -angle, 0);
	}

	/// <summary>
	/// Sets the active objects.与えた配列の第2引数に当てはまるオブジェクトを一斉に引数の値に変更する
	/// </summary>
	/// <param name="objects">Objects.</param>
	/// <param name="isFlag">If set to <c>true</c> is flag.</param>
	public static void SetActiveObjects (GameObject[] objects, bool isFlag) {	
		foreach (var game_object in objects) {
			if (null != game_object) {
				game_object.SetActive (isFlag);
			}
		}
	}

	/// <summary>
	/// Destroys the objects.
	/// </summary>
	/// <param name="objects">Objects.</param>
	public static void DestroyObjects (GameObject[] objects) {
		for (int i = 0; i < objects.Length; i++) {
			if (null != objects [i]) {
				// Destroy takes effect after the current frame's update, so entries still compare
				// non-null until then.
				Destroy (objects [i]);
			}
		}
	}
		
	/// <summary>
	/// Gets the random key.
	/// </summary>
	/// <returns>The random key.</returns>
	public static float GetRandomKey () {
		return UnityEngine.Random.Range(float.MinValue / 2, float.MaxValue / 2);
	}
	
	/// <summary>
	/// Returns false for null data and for non-object JSON such as arrays or scalars.
	/// </summary>
	public static bool JsonDataContainsKey (JsonData data, string key) {
		bool result = false;
		if (data == null)
			return result;
		
		//オブジェクトか見る
        if (!data.IsObject)
			return result;
		
		System.Collections.IDictionary dictObj = data as System.Collections.IDictionary;
		if (dictObj == null)
			return result;
		if (dictObj.Contains(key))
			result = true;
		
		return result;
	}
	
	public static float ClampAngle (float angle, float maxAngle, float minAngle)
	{
		// Only one 360 wrap is applied, so 400 becomes 40 before clamping. Note that the max bound
		// comes before the min bound in the parameters.
		if (angle < -360) {
			angle += 360;
		} else if (angle > 360) {
			angle -= 360;
		}
		return Mathf.Clamp (angle, minAngle, maxAngle);
	}
	
}
