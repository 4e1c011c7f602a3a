/*
 * Sets the go object active again in any frame it is found inactive, keeping it shown.
 */
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;


public class ReturnTrue : MonoBehaviour {
    public GameObject go;
    void Update()
    {
        if(!go.activeSelf)
            go.SetActive(true);
    }
}
