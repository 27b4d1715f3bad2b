/*
 * Holds a grid's cell counts per axis, editable in the Inspector and read through getters.
 */
using UnityEngine;

public class GridMatrix : MonoBehaviour {

	public int horizontalCellNumber = 10;
	public int verticalCellNumber = 10;

	public int getHorizontalCellNumber(){
		return horizontalCellNumber;
	}

	public int getVerticalCellNumber(){
		return verticalCellNumber;
	}
}
