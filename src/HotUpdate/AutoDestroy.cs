/*
 * Destroys its game object about lifeCycle seconds after Awake.
 */
using UnityEngine;

namespace HotUpdate;
public class AutoDestroy : MonoBehaviour
{
	public float lifeCycle;

	private float startTime;

	private void Awake()
	{
		startTime = Time.time;
	}

	private void Update()
	{
		// Allows 0.01s early: lifeCycle 2 destroys on the first frame after 1.99s.
		if (Time.time - startTime - lifeCycle >= -0.01)
		{
			Object.Destroy(base.gameObject);
		}
	}
}
