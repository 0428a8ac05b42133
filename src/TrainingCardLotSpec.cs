/*
 * Pairs a card type with a card ID; the rows are kept in a ScriptableObject list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TrainingCardLotSpec {
	public int card_type;
	public int card_id;
}

public class TrainingCardLotSpecList : ScriptableObject {
	public List<TrainingCardLotSpec> list= new List<TrainingCardLotSpec>();
}
