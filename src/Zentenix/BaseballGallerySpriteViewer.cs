/*
 * Shows one gallery prefab at a time and mirrors the sprite animator onto it. Start instantiates
 * prefabs[prefabIndex], finds its Person child and the sprite sheet for the same index; Next and
 * Prev wrap the index and rebuild all three. Every frame Update prints the sheet's frame and
 * copies the matching gallery child's material onto Person; Sit and Stand forward to the sheet.
 */
using UnityEngine;
using Zentenix;

namespace Zentenix
{
	public class BaseballGallerySpriteViewer : MonoBehaviour 
	{
		[SerializeField] private UILabel currentFrame;
		[SerializeField] private UILabel galleryName;
		[SerializeField] private BaseballGallerySpriteAnimator spriteAnimator;
		private BaseballGallerySpriteSheet spriteSheet;
		
		[SerializeField] GameObject[] prefabs;
		private int prefabIndex;
		private GameObject currentObj;
		private Transform[] gallerys;
		private Transform person;

		private void Start()
		{
			this.currentObj = GameObject.Instantiate(this.prefabs[this.prefabIndex]) as GameObject;
			// GetComponentsInChildren includes the animator's own Transform at index 0, which is
			// why Update reads prefabIndex + 1.
			this.gallerys = this.spriteAnimator.gameObject.GetComponentsInChildren<Transform>();
			this.person = this.currentObj.transform.FindChild("Person");
			this.spriteSheet = this.spriteAnimator.GetSpriteSheet(this.prefabIndex);
		}
		
		private void Update()
		{
			if(this.currentFrame != null && this.spriteSheet != null)
			{
				this.currentFrame.text = this.spriteSheet.CurrentFrame.ToString();
			}
			if(this.galleryName != null)
			{
				this.galleryName.text = string.Empty;
			}
			
			// Relies on the animator having at least prefabIndex + 2 transforms, one child per
			// prefab after the root.
			this.person.GetComponent<Renderer>().sharedMaterial = this.gallerys[this.prefabIndex + 1].GetComponent<Renderer>().sharedMaterial;
		}

		public void NextGallery()
		{
			this.prefabIndex++;
			// Wraps past the last prefab back to 0; PrevGallery wraps the other way.
			if(this.prefabIndex > this.prefabs.Length - 1)
			{
				this.prefabIndex = 0;
			}
			GameObject.Destroy(this.currentObj);
			this.currentObj = GameObject.Instantiate(this.prefabs[this.prefabIndex]) as GameObject;
			this.person = this.currentObj.transform.FindChild("Person");
			this.spriteSheet = this.spriteAnimator.GetSpriteSheet(this.prefabIndex);
		}

		public void PrevGallery()
		{
			this.prefabIndex--;
			if(this.prefabIndex < 0)
			{
				this.prefabIndex = this.prefabs.Length - 1;
			}
			GameObject.Destroy(this.currentObj);
			this.currentObj = GameObject.Instantiate(this.prefabs[this.prefabIndex]) as GameObject;
			this.person = this.currentObj.transform.FindChild("Person");
			this.spriteSheet = this.spriteAnimator.GetSpriteSheet(this.prefabIndex);
		}

		public void Sit()
		{
			if(this.spriteSheet != null)
			{
				// SendMessage calls the named method on the sheet's GameObject components.
				this.spriteSheet.SendMessage("SetSitAnimation");
			}
		}

		public void Stand()
		{
			if(this.spriteSheet != null)
			{
				this.spriteSheet.SendMessage("SetStandAnimation");
			}
		}
	}
}
