using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// MissionObjectiveUI is an in hud screen for the QuestPanel screen.
/// It has an icon and a description.
///
/// The icon color changes the color when the mission has been unlocked or added.
/// When the mission gets fulfilled the icon will turn green.
/// When the mission is failed the icon will turn red. Not bad on it's own fo sure.
/// </summary>
public class MissionObjectiveUI : MonoBehaviour
{
	public RectTransform rectTransform;

	private MissionObjective objective;

	public Text objectiveDescription;
    public Text typeText;
	public Image objectiveImage;

    public GameObject languageSystem;
    public GameObject zaliczony;
    public GameObject niezaliczony;

    public MissionObjective Objective
	{
		get
		{
			return objective;
		}

		set
		{
            //not a question - needs to be here
            languageSystem = GameObject.Find("Languages");
			if (objective != value)
			{
				if (objective != null)
					RemoveListeners();

				objective = value;

				
				if (objective != null)
				{
					AddListeners();

					//let's sein the texts
					objectiveDescription.text = value.description;
					
                    switch (objective.type)
					{
						case MissionObjective.ObjectiveType.OT_PRIMARY:
                            typeText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode,51];
							break;
						case MissionObjective.ObjectiveType.OT_SECONDARY:
                            typeText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 52];
							break;
						case MissionObjective.ObjectiveType.OT_PREMIUM:
                            typeText.text = languageSystem.GetComponent<CSVReader>().grid[languageSystem.GetComponent<Language>().languageCode, 53];
							break;
					}
				}
			}
		}
	}

	#region Monobehaviour
	void OnDestroy()
	{
		if (objective != null)
			RemoveListeners();
	}
	#endregion


	#region Public
	void AddListeners()
	{
		objective.OnObjectiveFulfilled.AddListener(OnObjectiveFulfilled);
		objective.OnObjectiveFailed.AddListener(OnObjectiveFailed);
	}

	void RemoveListeners()
	{
		objective.OnObjectiveFulfilled.RemoveListener(OnObjectiveFulfilled);
		objective.OnObjectiveFailed.RemoveListener(OnObjectiveFailed);
	}

	public void OnObjectiveFulfilled(MissionObjective obj)
	{
		objectiveImage.color = Color.green;
		zaliczony.SetActive(true);
    }

	public void OnObjectiveFailed(MissionObjective obj)
	{
		objectiveImage.color = Color.red;
		niezaliczony.SetActive(true);
    }
	#endregion
}
