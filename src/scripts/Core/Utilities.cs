/*
 * Static helpers for mouse-based 2D raycasts, recursive child component lookup, comma splitting,
 * interval remapping, Base64 DataContract serialization and an exclusive range check. The mouse
 * helpers convert Input.mousePosition through Camera.main. The raycast helpers pass Mathf.Infinity
 * as the distance and filter by the given layer mask.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using System.IO;
using System.Runtime.Serialization;

namespace Zalmera
{
public static class Utilities 
{
	/// <summary>
	/// Converts the screen mouse position to world space with Camera.main; the Vector2 conversion
	/// drops z.
	/// </summary>
	public static Vector2 MousePosition
	{
		get { return Camera.main.ScreenToWorldPoint(Input.mousePosition); }
	}

	public static Vector2 MousePositionViewport
	{
		get { return Camera.main.ScreenToViewportPoint(Input.mousePosition); }
	}

	
	/// <summary>
	/// Writes the device identifier to the log every time it is read.
	/// </summary>
	public static string GetUDID
	{
		get 
		{ 
			Debug.Log("### DEVICE ID: "+SystemInfo.deviceUniqueIdentifier);
			return SystemInfo.deviceUniqueIdentifier; 
		}
	}
	
	/// <summary>
	/// Depth-first: each child's descendants are added before the child itself, and the root's own
	/// component is never included. For example, root→A→B yields [B's, A's].
	/// </summary>
	public static List<T> GetChildsComponents<T>(Transform transformForSearch) where T : Component 
	{
		List<T> components = new List<T>();
		foreach (Transform child in transformForSearch)
		{
			components.AddRange(GetChildsComponents<T>(child));
			T component = child.gameObject.GetComponent<T>();
			if(component!=null)
				components.Add(component);
		}
        
		return components;
	}

    /// <summary>
    /// A zero direction makes the ray a point test: it hits colliders under the mouse position.
    /// </summary>
    public static RaycastHit2D Ray2D(LayerMask layer)
    {
        return Physics2D.Raycast(MousePosition, Vector2.zero, Mathf.Infinity, layer);
    }

    public static RaycastHit2D Ray2DCustom(LayerMask layer, Vector3 position)
    {
        return Physics2D.Raycast(position, Vector2.zero, Mathf.Infinity, layer);
    }
    
    /// <summary>
    /// Casts straight down from position. Ray2DCustomUp casts straight up.
    /// </summary>
    public static RaycastHit2D Ray2DCustomDown(LayerMask layer, Vector3 position)
    {
        return Physics2D.Raycast(position, -Vector2.up, Mathf.Infinity, layer);
    }

    public static RaycastHit2D Ray2DCustomUp(LayerMask layer, Vector3 position)
    {
        return Physics2D.Raycast(position, Vector2.up, Mathf.Infinity, layer);
    }

    public static RaycastHit2D[] Ray2DAll(LayerMask layer)
    {
        return Physics2D.RaycastAll(MousePosition, Vector2.zero, Mathf.Infinity, layer);
    }

    public static RaycastHit2D[] Ray2DAllCustom(LayerMask layer, Vector3 position)
    {
        return Physics2D.RaycastAll(position, Vector2.zero, Mathf.Infinity, layer);
    }

    /// <summary>
    /// Splits by ",".
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string[] SplitStringComma(string text)
    {
        return text.Split(',');
    }

    /// <summary>
    /// Returns the same parts as SplitStringComma, but as a list. An empty string gives one empty
    /// entry, and "a,,b" keeps the empty middle part.
    /// </summary>
    public static List<string> SplitStringToList(string text)
    {
        List<string> parts = new List<string>();
        //Splits by "," and adds every part
        foreach (string entry in text.Split(','))
        {
            parts.Add(entry);
        }
        return parts;
    }

    /// <summary>
    /// RemapInterval for example an Angle to Scale
    /// </summary>
    /// <param name="value"></param>
    /// <param name="fromMin"></param>
    /// <param name="fromMax"></param>
    /// <param name="toMin"></param>
    /// <param name="toMax"></param>
    /// <returns></returns>
	public static float RemapInterval(float value, float fromMin, float fromMax, float toMin, float toMax)
	{
		// Linear mapping: value 90 from 0..180 to 0..1 gives 0 + 90*1/180 = 0.5. Values outside
		// the source range extrapolate, and equal fromMin and fromMax divide by zero.
		return toMin + (value-fromMin)*(toMax-toMin)/(fromMax-fromMin);
	}

	#region SERIALIZATION
	
    //MARK: SERIALIZATION	
	
    //Serialize an object
    public static string SerializeObject<T>(T objectToSerialize)
    {
        // Writes DataContract XML into memory and returns it as Base64. DeserializeObject reverses
        // this and needs the same T.
        DataContractSerializer serializer = new DataContractSerializer(typeof(T));
        using (MemoryStream ms = new MemoryStream())
        {
            serializer.WriteObject(ms, objectToSerialize);
            ms.Position = 0;
            return Convert.ToBase64String(ms.ToArray());
        }
    }
	
    //Deserialize an object
    public static T DeserializeObject<T>(string str)
    {
        DataContractSerializer serializer = new DataContractSerializer(typeof(T));
        byte[] bytes = System.Convert.FromBase64String(str);
        using (MemoryStream ms = new MemoryStream(bytes))
        {
            return (T)serializer.ReadObject(ms);
        }
    }
	
	
	#endregion
	
	//MARK: MATH	
	
	public static bool IsInRange(float val, float minLimit, float maxLimit)
	{
		// Both bounds are exclusive: IsInRange(5, 5, 10) is false.
		if (val > minLimit && val < maxLimit)
			return true;
		else
			return false;	
	}
}
}
