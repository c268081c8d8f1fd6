/*
 * Exposes four shared prefab references through a static Instance that Awake assigns; it is null
 * before any Awake runs, and the last instance to wake wins.
 */
using UnityEngine;

public class CommonPrefabs : MonoBehaviour
{
    public GameObject bodyBurn;
    public GameObject bodyCold;
    public GameObject blueHalo;
    public GameObject redHalo;

    private static CommonPrefabs instance;
	
    public static CommonPrefabs Instance()
    {
        return instance;
    }
	
    private void Awake()
    {
        instance = this;
    }
}
