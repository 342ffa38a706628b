/*
 * Component storing a player number that sibling and child components look up.
 */
using UnityEngine;

public class PlayerID : MonoBehaviour
{
	public int playerID;
}
