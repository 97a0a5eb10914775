using UnityEngine;

public class SortElement : MonoBehaviour
{
	/// <summary>
	/// Represents everything that has to be sorted
	/// </summary>
	public SpriteRenderer[] sprites;

	public int sortingPriority;
	private ISortable sortable;

	private int sMin = -1000;
	private int sMax = 1000;

	private float s = -1000;
	private float pMin = -200f;
	private float pMax = 200f;

	private void Awake()
	{
		sortable = GetComponent<ISortable>();
	}

	/// <summary>
	/// Sort the specified position.
	/// </summary>
	/// <param name="position">Position.</param>
	public void Sort(Vector3 position)
	{

		// Maps y linearly onto sorting order: y 200 gives -1000, y 0 gives 0 and y -200 gives
		// 1000, so lower objects draw in front. Values outside that range are clamped.
		s= (position.y - pMax)/ (pMin- pMax);

		s *= sMax - sMin;
		s += sMin;

		if(s > sMax){
			s = sMax;
		}

		if(s < sMin){
			s = sMin;
		}

		foreach(SpriteRenderer sprite in sprites)
		{
			// sortingPriority shifts the whole group.
			sprite.sortingOrder = sortingPriority + (int)s;
		}
	}
}
