using UnityEngine;

public static class ComponentUtils
{
	/// <summary>
	/// A copy of the object (of a component: of its GameObject, returning the copied component).
	/// </summary>
	public static T Clone<T>(T source) where T : Object
	{
		return (T)Object.Instantiate(source);
	}

	/// <summary>
	/// Destroys every T on the object and below it.
	/// </summary>
	public static void DestroyChildren<T>(GameObject obj) where T : Component
	{
		foreach (T component in obj.GetComponentsInChildren<T>())
		{
			Object.Destroy(component);
		}
	}

	/// <summary>
	/// The nearest T on the component's object or its parents, or null.
	/// </summary>
	public static T GetParentComponent<T>(Component component) where T : Component
	{
		for (Transform t = component.transform; t != null; t = t.parent)
		{
			T found = t.GetComponent<T>();
			if (found != null)
				return found;
		}
		return null;
	}
}
