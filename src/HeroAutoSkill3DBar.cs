/*
 * Shows a hero's auto-skill bar that floats beside the hero and faces the camera. init3Dbar places
 * and scales the bar for a hero id, records its full width and picks the skill icon. UpdateBar
 * then shrinks the bar as the ratio grows.
 */
using UnityEngine;
using AssemblyCSharp;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class HeroAutoSkill3DBar : MonoBehaviour
{
    Transform target;
    public Image Bar;
    public SpriteChooser sc;
    public Image SkillICon;

	float ori_X;
	bool inited = false;

	public void init3Dbar(ObscuredInt heroID)
	{
		// Ids 1 to 6 each have their own placement. Any other id keeps the current transform.
		switch ((int)heroID)
		{
		case 1:
			transform.localPosition = new Vector3 (-0.105f, 1.568f, 0.3f);
			transform.localScale = new Vector3 (0.3f, 0.3f, 1f);
			break;
		case 2:
			transform.localPosition = new Vector3 (-0.446f, 3.192f, -0.391f);
			transform.localScale = new Vector3 (0.76f, 0.76f, 1f);
			break;
		case 3:
			transform.localPosition = new Vector3 (-0.32f, 1.9f, 0.75f);
			transform.localScale = new Vector3 (0.56f, 0.56f, 1f);
			break;
		case 4:
			transform.localPosition = new Vector3 (-0.12f, 3.8f, -0.67f);
			transform.localScale = new Vector3 (0.92f, 0.92f, 1f);
			break;
		case 5:
			transform.localPosition = new Vector3 (-0.02f, 2.605f, 0.836f);
			transform.localScale = new Vector3 (0.82f, 0.82f, 1f);
			break;
		case 6:
			transform.localPosition = new Vector3 (1.064f, 2.472f, -0.519f);
			transform.localScale = new Vector3 (0.36f, 0.36f, 1f);
			break;
		}

		// Read after placement, this x scale counts as the full bar. The sprite index is
		// zero-based, so hero 1 uses sprite 0.
		ori_X = Bar.GetComponent<RectTransform> ().localScale.x;
		SkillICon.sprite = sc.GetSprite (heroID - 1);
		inited = true;
	}

    void Update()
    {
        // Copies the main camera's rotation every frame so the bar stays parallel to the screen.
        target = Camera.main.transform;
        transform.rotation = target.rotation;
    }

	public void UpdateBar(ObscuredDouble ratio)
    {
		// Ignored until init3Dbar has recorded ori_X.
		if (inited) 
		{
			// Width falls as the ratio rises: with ori_X 1 and ratio 0.25 the x scale is 0.75, and
			// ratio 1 gives 0. The ratio is not clamped.
			Bar.rectTransform.localScale = new Vector3 (ori_X * (1-(float)ratio), Bar.rectTransform.localScale.y, Bar.rectTransform.localScale.z);
		}
    }
}
