/*
 * Four-page tutorial: the first three buttons each hide their own page, and the last stores
 * tutorial as 1 and hides the whole tutorial object.
 */
using UnityEngine;

public class tutorial : MonoBehaviour {

	public GameObject page_1;
	public GameObject page_2;
	public GameObject page_3;
	public GameObject page_4;


	public void page_1_Button()
	{
		page_1.SetActive (false);
	}
	public void page_2_Button()
	{
		page_2.SetActive (false);
	}
	public void page_3_Button()
	{
		page_3.SetActive (false);
	}

	public void page_4_Button()
	{
		DataManager.Instance.tutorial = 1;
		this.gameObject.SetActive (false);
	}



}
