using UnityEngine;

public class ResourceManager : MonoBehaviour {

	public Sprite[] spr;
	public Texture2D[] tex;
	public RuntimeAnimatorController[] ani;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Sprites and textures come from the same folder under Sprites; controllers come from the
	/// matching folder under Animations.
	/// </summary>
	public void load( string directory)
	{
		spr = Resources.LoadAll<Sprite>( "Sprites/" + directory);
		tex = Resources.LoadAll<Texture2D>( "Sprites/" + directory);
		ani = Resources.LoadAll<RuntimeAnimatorController>( "Animations/" + directory);
	}
}
