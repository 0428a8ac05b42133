/*
 * Builds a test form for the protocol service picked in a popup and sends it. SetCurrentSelection
 * clears the old rows and uses reflection to add one InputItem row per public field of the
 * service's field named request. onClickButton creates the named service, copies the non-empty
 * inputs into its requestObject and passes it to ProtocolManager.Request. The two handlers append
 * either the JSON response or the result code to the text list.
 */
using System;
using System.Reflection;
using UnityEngine;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class TestProtocol : MonoBehaviour {

		public GameObject prefab;
		public string requestName;

		public UITextList responseText;

		void Start () {
		
		}
		
		void Update () {
		
		}

		public void SetCurrentSelection()
		{
			Clear ();
			if (UIPopupList.current != null) {
				// The popup value must be a type name under Zentenix.ProtocolService; other names
				// give null and leave the list empty.
				Type type = System.Type.GetType ("Zentenix.ProtocolService."+UIPopupList.current.value);
				if (type != null) {
					this.requestName = UIPopupList.current.value;
					FieldInfo[]  info = type.GetFields();
					for(int i=0;i<info.Length;i++){
						if(info[i].Name == "request"){
							FieldInfo[]  request_info = info[i].FieldType.GetFields();
							for(int j=0;j<request_info.Length;j++){
								// Rows go downward 50 units apart from y 270: field 0 at 270,
								// field 1 at 220, field 2 at 170.
								GameObject child = this.AddChild(gameObject, prefab, 270-j*50);
								InputItem item = child.GetComponent<InputItem>();
								// Fields of other types keep the prefab's label text but are still
								// created as rows.
								if(request_info[j].FieldType == typeof(Int32))
								{
									item.ItemName = "(int) "+request_info[j].Name;
								}else if(request_info[j].FieldType == typeof(string)){
									item.ItemName = "(string) "+request_info[j].Name;
								}else if(request_info[j].FieldType == typeof(double)){
									item.ItemName = "(double) "+request_info[j].Name;
								}
								item.ItemNameType = request_info[j].Name;
								// A default is filled only into an empty input: language, version
								// and platform then get 1.
								if(string.IsNullOrEmpty(item.ItemValue))
								{
									if(request_info[j].FieldType == typeof(Int32) && request_info[j].Name == "language")
									{
										item.ItemValue = "1";
									}else if(request_info[j].FieldType == typeof(string) && request_info[j].Name == "version"){
										item.ItemValue = "1";
									}else if(request_info[j].FieldType == typeof(Int32) && request_info[j].Name == "platform"){
										item.ItemValue = "1";
									}
									
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Keeps the prefab's own local rotation and scale and overrides only y, because assigning
		/// t.parent keeps world values and would otherwise change the local ones; returns null only
		/// when prefab is null.
		/// </summary>
		public GameObject AddChild (GameObject parent, GameObject prefab, int y)
		{
			if (prefab == null) return null;
			
			GameObject go = (GameObject)Instantiate(prefab);
			if (go != null && parent != null)
			{
				Transform t = go.transform;
				Vector3 pos = t.localPosition;
				pos.y = y;
				Quaternion rot = t.localRotation;
				Vector3 scale = t.localScale;
				
				t.parent = parent.transform;
				t.localPosition = pos;
				t.localRotation = rot;
				t.localScale = scale;
				go.layer = parent.layer;
			}
			return go;
		}

		/// <summary>
		/// Destroy takes effect at the end of the frame, so the old rows still exist while new ones
		/// are added in the same call.
		/// </summary>
		void Clear()
		{
			for(int i=gameObject.transform.childCount - 1;i>=0;i--){
				UnityEngine.Object.Destroy(gameObject.transform.GetChild(i).gameObject);
			}
		}

		public void onClickButton()
		{
			Type type = System.Type.GetType ("Zentenix.ProtocolService."+requestName);

			// The response handlers are attached before the request is sent.
			ProtocolServiceBase sample = (ProtocolServiceBase)Activator.CreateInstance( type );

			sample.onReceiveResponse += this.OnReceiveResponse;
			sample.onReceiveResponseError += this.OnReceiveResponseError;

			InputItem[] input_list = gameObject.GetComponentsInChildren<InputItem>();
			foreach(InputItem item in input_list)
			{
				// Empty inputs are skipped, so those fields keep whatever value requestObject
				// already had.
				if(string.IsNullOrEmpty(item.ItemValue)){
					continue;
				}
				// Looks the field up by ItemNameType, not the prefixed label; int, uint, string
				// and double are converted, and int.Parse, uint.Parse and double.Parse throw on
				// text that is not a number.
				FieldInfo field = sample.requestObject.GetType().GetField(item.ItemNameType);
				if(field.FieldType == typeof(Int32))
				{
					field.SetValue(sample.requestObject, int.Parse(item.ItemValue));
				}else if(field.FieldType == typeof(UInt32)){
					field.SetValue(sample.requestObject, uint.Parse(item.ItemValue));
				}else if(field.FieldType == typeof(string)){
					field.SetValue(sample.requestObject, item.ItemValue);
				}else if(field.FieldType == typeof(double)){
					field.SetValue(sample.requestObject, double.Parse(item.ItemValue));
				}
			}
			this.responseText.Add(sample.GetType().Name+"\n");
			ProtocolManager.Request(sample, -1f);
				
		}

		public void OnReceiveResponse(ProtocolServiceBase service)
		{
			ProtocolResponse response = service.responseObject;
			this.responseText.Add (JsonUtility.ToJson (response) + "\n");
		}


		/// <summary>
		/// Only the numeric result code is logged, not the response body.
		/// </summary>
		public void OnReceiveResponseError(ProtocolServiceBase service)
		{
			this.responseText.Add (service.resultCode+"\n");
		}

	}
}
