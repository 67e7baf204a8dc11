using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Turns a cookie's recipe text into the values the guests judge.
/// </summary>
public static class RecepieParser {
	
	/// <summary>
	/// Never null. Reads pairs like "sweet=60;spicy=10;hasNails=true", each name being a field of
	/// Consumable; fields not named keep their defaults.
	/// </summary>
	public static Consumable RetrieveValuesFromRecepie(string recepie) {
		Consumable consumable = new Consumable();
		// The smallest format: pairs separated by ';', name and value by '='; text that is no pair is skipped.
		foreach (string pair in recepie.Split(';')) {
			string[] nameAndValue = pair.Split('=');
			if (nameAndValue.Length != 2)
				continue;
			FieldInfo field = typeof(Consumable).GetField(nameAndValue[0].Trim());
			if (field == null)
				continue;
			string value = nameAndValue[1].Trim();
			if (field.FieldType.IsEnum)
				field.SetValue(consumable, Enum.Parse(field.FieldType, value));
			else
				field.SetValue(consumable, Convert.ChangeType(value, field.FieldType));
		}
		return consumable;
	}
}
