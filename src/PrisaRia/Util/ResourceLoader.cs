/*
 * Loads NGUI atlases and textures from Resources and assigns them to a target object's UISprite or
 * UITexture, then calls CompleteLoad on that object's NguiObject.Base. On first access, the single
 * instance is found under the "Root" object or added to it. Each atlas prefab is instantiated
 * once, parented under the object that FindAtlasContainer returns, and cached by name, so later
 * requests reuse it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PrisaRia.Util
{
	public class ResourceLoader : Component.Base
	{
		private static ResourceLoader _instance = null;
		public static ResourceLoader instance {
			get {
				if (null == _instance) {
					// Requires an object named "Root" in the scene; this lookup runs only while no
					// instance is cached.
					GameObject rootGo = GameObject.Find ("Root");
					if (null != rootGo.GetComponentInChildren<ResourceLoader> ())
						_instance = rootGo.GetComponentInChildren<ResourceLoader>();
					else
						_instance = rootGo.AddComponent<ResourceLoader>();
				}
				return _instance;
			}
			private set{}
		}
		
		private Dictionary<string,UIAtlas> atlases = new Dictionary<string, UIAtlas> ();
		
		public void LoadImage()
		{
			
		}
		
		public void LoadImage(GameObject go,string atlasName,string imgName)
		{
			int depth = 0;
			LoadImage (go, atlasName, imgName, depth);
		}
		
		public void LoadImage(GameObject go,string atlasName,string imgName,int depth)
		{
			if (!atlases.ContainsKey (atlasName))
			{
				GameObject atlasGo = (GameObject)Instantiate(Resources.Load("Atlases/Prefab/"+atlasName));
				
				atlasGo.transform.parent = FindAtlasContainer().transform;
				atlasGo.name = atlasName;
				atlases[atlasName] = atlasGo.GetComponentInChildren<UIAtlas> ();
			}
			// Reuses a UISprite found on go or its children, and adds one to go only when none
			// exists.
			UISprite sprite = go.GetComponentInChildren<UISprite>();
			if (null == sprite)
			{
				sprite = go.AddComponent<UISprite>();
			}
			sprite.atlas = atlases[atlasName];
			sprite.spriteName = imgName;
			sprite.depth = depth;
			
			NguiObject.Base ngui = go.GetComponentInChildren<NguiObject.Base>();
			ngui.CompleteLoad ();
			
		}
		
		public void LoadTexture(GameObject go,string textureName)
		{
			int depth = 0;
			LoadTexture (go, textureName, depth);
		}
		
		public void LoadTexture(GameObject go,string textureName,int depth)
		{
			UITexture texture = go.GetComponentInChildren<UITexture> ();;
			
			// Each call instantiates a new copy of the loaded texture.
			texture.mainTexture = (Texture) Instantiate(Resources.Load("Textures/"+textureName));
			texture.shader = Shader.Find ("Unlit/Transparent Colored");
			texture.depth = depth;
			
			NguiObject.Base ngui = go.GetComponentInChildren<NguiObject.Base>();
			ngui.CompleteLoad ();

		}
	}
}
