/*
 * Keeps the partners objects' active state in step with this component: enabling it activates them
 * and disabling it deactivates them.
 */
using UnityEngine;

public class ActivePartners : MonoBehaviour
{
	public GameObject[] partners = new GameObject[0];
	
	void Awake()
	{
		for ( int i = 0; i < partners.Length; i++ )
		{
			if ( null == partners[i] )
				Debug.LogError( "ActivePartners script on " + this.gameObject + " contains null in its partners array." );
		}
	}
	
	void OnEnable()
	{
		ActivatePartners( true );
	}
	
	void OnDisable()
	{
		ActivatePartners( false );
	}
	
	void ActivatePartners( bool isActive )
	{
		if ( partners.Length > 0 )
		{
			for ( int i = 0; i < partners.Length; i++ )
			{
				// A null entry ends the loop, so partners after it keep their previous active
				// state.
				if ( null == partners[i] )
					return;
				partners[i].SetActive( isActive );
			}
		}
	}
}
