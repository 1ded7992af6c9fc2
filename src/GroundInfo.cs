/*
 * Holds a ground's number plus its start, hole and hole-size transforms.
 */
using UnityEngine;

public class GroundInfo : MonoBehaviour {

	public int _groundNum = 0;
	public Transform _startPos = null;
	public Transform _holePos = null;
	public Transform _holeSizePos = null;
	
}
