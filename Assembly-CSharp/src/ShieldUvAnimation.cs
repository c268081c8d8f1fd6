using UnityEngine;

public class ShieldUvAnimation : MonoBehaviour
{
    public GameObject iShield;
    public float iSpeed;
	
    private Material mMaterial;
    private float mTime;
	// Use this for initialization
	void Start () {
        mMaterial = iShield.renderer.material;
        mTime = 0;		
	}
	
	// Update is called once per frame
	void Update () {
        mTime += Time.deltaTime * iSpeed;
        // Repeat wraps accumulated time into [0,1), e.g. 2.3 becomes 0.3.
        mMaterial.SetFloat("_Offset", Mathf.Repeat(mTime, 1));
	}
}
