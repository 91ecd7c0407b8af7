// Stand-in for the pooling package (PoolingSystem, InstantiateAPS, DestroyAPS): named prefabs held by the scene's
// PoolingSystem; a returned instance is hidden and handed out again.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PoolingSystem : MonoBehaviour
{
	public static PoolingSystem Instance;
	public GameObject[] prefabs;
	List<GameObject> pool = new List<GameObject>();

	void Awake()
	{
		Instance = this;
	}

	public GameObject InstantiateAPS(string itemType, Vector3 itemPosition, Quaternion itemRotation)
	{
		var item = pool.FirstOrDefault(g => g && !g.activeSelf && g.name == itemType);
		if (item == null)
		{
			item = Instantiate(prefabs.First(p => p.name == itemType), itemPosition, itemRotation);
			item.name = itemType;
			pool.Add(item);
		}
		else
		{
			item.transform.position = itemPosition;
			item.transform.rotation = itemRotation;
			item.SetActive(true);
		}
		return item;
	}
}

public static class PoolingExtensions
{
	public static void DestroyAPS(this GameObject myobject) => myobject.SetActive(false);
}
