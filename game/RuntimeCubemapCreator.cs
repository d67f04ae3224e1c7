using UnityEngine;

//test adding alpha channel to blank cubemap, also spec power testing in graph
public class RuntimeCubemapCreator : MonoBehaviour {

	public Cubemap cubeToConvert;
	public Material testMat;
	private float time;

	// Use this for initialization
	void Awake () {
		for (int i=0;i<6;i++)
		{
			// Only the first 8 mips are written; a cubemap with fewer mips will throw here.
			for (int j=0;j<8;j++)
			{
				Color[] pixels = cubeToConvert.GetPixels ( (CubemapFace)i,j);
				for (int k=0;k<pixels.Length;k++)
				{
					// Alpha is j*16/255, e.g. mip 3 gets 48/255, growing toward lower resolution.
					pixels[k].a = j *16f/255f;
				}
				cubeToConvert.SetPixels (pixels,(CubemapFace)i,j);
			}
		}
		cubeToConvert.Apply (false);
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		// Wraps to 0 after passing 1, so _SpecPower sweeps 0 to about 1 repeatedly.
		if (time > 1)
			time = 0;
		testMat.SetFloat ("_SpecPower", time);
	}
}
