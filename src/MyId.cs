/*
 * Holds two inspector-set integers, thisid and upid, and has no behaviour of its own.
 */
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;


public class MyId: MonoBehaviour {
	public int thisid;
	public int upid;
}
