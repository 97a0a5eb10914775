/*
 * Holds the three add-animal buttons found under this panel's children. When the static
 * special-level flag is set, it blocks every button whose animal type differs from the chosen one,
 * and EnableButtons turns all three back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddAnimalsPanel : MonoBehaviour
{
	private Mapper mapper;

	private ButtonAddAnimalScript addChicken;
	private ButtonAddAnimalScript addPig;
	private ButtonAddAnimalScript addCow;

	public static bool isSpecialLevel = false;
	// Use this for initialization
	void Awake ()
	{
		mapper = Camera.main.GetComponent<Mapper> ();

		addChicken = transform.FindChild ("AddAnimal1").GetComponent<ButtonAddAnimalScript> ();
		addPig = transform.FindChild ("AddAnimal2").GetComponent<ButtonAddAnimalScript> ();
		addCow = transform.FindChild ("AddAnimal3").GetComponent<ButtonAddAnimalScript> ();
	}

	public void HandleSpecialLevel (AnimalType animalType)
	{
		// Normal levels leave this flag false, so every button stays usable and the call does
		// nothing.
		if (!isSpecialLevel)
			return;
		
		DisableButton (addChicken, animalType);
		DisableButton (addPig, animalType);
		DisableButton (addCow, animalType);

	}

	private void DisableButton (ButtonAddAnimalScript animalButton, AnimalType animalType)
	{
		if (animalButton.animalType != animalType)
			animalButton.DisableButtonAndBlock ();
	}

	public void EnableButtons ()
	{
		addChicken.EnableButton ();
		addPig.EnableButton ();
		addCow.EnableButton ();
	}
}
