/*
 * Each frame, sizes this object's RectTransform to realwidth by realheight times the smaller of
 * parent width/1032 and height/600; a 516x600 parent gives 0.5.
 */
using UnityEngine;

public class BTScale : MonoBehaviour {
	public RectTransform parentsize;
	public float realwidth = 0;
	public float realheight = 0;
	void Update () {
		float widthScale = parentsize.rect.width/1032f;
		float heightScale = parentsize.rect.height/600f;
		float fitValue =0f;
		if(widthScale<heightScale){
			fitValue=widthScale;
		}else{
			fitValue=heightScale;
		}
		this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(realwidth*fitValue,realheight*fitValue);
	}
}
