/*
 * Each time the set is enabled, it hides every spike and then shows one chosen at random,
 * recording its index in activeSpikeIndex.
 */
using System;
using UnityEngine;

public class DipDopSpikeSet : MonoBehaviour
{
	public GameObject[] spikes;

	public int activeSpikeIndex;
    private void OnEnable()
    {
		int total = spikes.Length;
		for (int i = 0; i < total; i++)
		{
			spikes[i].SetActive(false);
		}

		activeSpikeIndex = UnityEngine.Random.Range(0, spikes.Length);
		spikes[activeSpikeIndex].SetActive(true);
	}
}
