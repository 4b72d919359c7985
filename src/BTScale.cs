using UnityEngine;

public class BTScale : MonoBehaviour {
	public RectTransform parentsize;
	public float realwidth = 0;
	public float realheight = 0;
	void Update () {
		// Dividing by the 1032x600 reference size gives a scale per axis.
		float value1 = (float)parentsize.rect.width/1032f;
		float value2 = (float)parentsize.rect.height/600f;
		float fitValue =0f;
		// The smaller ratio keeps the aspect, so a 2064x900 parent gives 1.5.
		if(value1<value2){
			fitValue=value1;
		}else{
			fitValue=value2;
		}
		this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(realwidth*fitValue,realheight*fitValue);
	}
}
