/*
 * Places progress-bar markers using fractions from 0 at start to 1 at finish, interpolated along
 * the line between those two transforms.
 */
using UnityEngine;

public class UIProgress : MonoBehaviour
{
	public Transform start;
	public Transform finish;
	public Transform[] checkpoints;
	public Transform player;
	public Transform opponent;
	
	private void Start()
	{
		useGUILayout = false;
	}
	
	public void Initialize(float[] positions)
	{
		for(int i = 0; i < checkpoints.Length; i++)
		{
			Transform checkpoint = checkpoints[i];
			// Extra checkpoints are hidden; for example, positions {0.5} puts the first checkpoint
			// midway and hides the rest.
			if(i < positions.Length)
			{
				checkpoint.position = Vector3.Lerp(start.position, finish.position, positions[i]);
				checkpoint.gameObject.SetActive(true);
			}
			else
			{
				checkpoint.gameObject.SetActive(false);
			}
		}
	}
	
	public void UpdateProgress(float playerProgress, float opponentProgress)
	{
		player.position = Vector3.Lerp(start.position, finish.position, playerProgress);
		// An opponent progress of exactly 0 hides the opponent marker.
		if(opponentProgress == 0) 
		{
			opponent.gameObject.SetActive(false);
		}
		else
		{
			opponent.GetComponent<UIWidget>().color = Color.gray;
			opponent.gameObject.SetActive(true);
			opponent.position = Vector3.Lerp(start.position, finish.position, opponentProgress);
		}
	}
}
