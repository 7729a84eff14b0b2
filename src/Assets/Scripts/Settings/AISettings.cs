using UnityEngine;

public class AISettings
{
	public AISettings()
	{
	}
}
