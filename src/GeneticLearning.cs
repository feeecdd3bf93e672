using System.Collections;

using UnityEngine;

public class GeneticLearning : MonoBehaviour {
		public enum GeneIndex {
				PlayTime,
				ScoreGap,
		};

		/// <summary>
		/// Untyped ArrayList; elements must be cast when read.
		/// </summary>
		public ArrayList CurrentGene = new ArrayList();

		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {
		
		}
}
