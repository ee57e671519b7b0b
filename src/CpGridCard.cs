using UnityEngine;

/// <summary>
/// The card row of the card inventory: scrolls sideways so a chosen card sits in the middle of
/// the screen (world x 0), where InvenCard looks for the centred card.
/// </summary>
public class CpGridCard : MonoBehaviour
{
	void Awake()
	{
		InvenCard.m_GridCard = this;
	}

	void OnDestroy()
	{
		if (InvenCard.m_GridCard == this)
			InvenCard.m_GridCard = null;
	}

	public void Recenter(GameObject goTarget)
	{
		if (goTarget == null)
			return;

		transform.position -= new Vector3(goTarget.transform.position.x, 0f, 0f);
	}
}
