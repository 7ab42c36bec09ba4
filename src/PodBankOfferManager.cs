/*
 * Shows or hides a one-item special offer for the PodBank artifact, with localized name, power
 * value and an items-left count fixed at 1. The first instance is kept as Instance and any later
 * copy destroys its GameObject.
 */
using Google2u;
using UnityEngine;
using UnityEngine.UI;

public class PodBankOfferManager : MonoBehaviour {
	static PodBankOfferManager _instance;
	public static PodBankOfferManager Instance{
		get{
			return _instance;
		}
	}

	public GameObject specialOfferGroup;

	public Text nameLabel;
	public Text infoLabel;
	public Text amountLeftLabel;

	void Awake(){
			if(_instance == null){
				_instance = this;
			}

			if(_instance != this){
				Destroy(this.gameObject);
			}
	}

	void OnEnable()
	{
		// Runs 0.2 seconds after enabling and is invoked by method name, so renaming
		// RefreshSpecialOffer breaks this call.
		Invoke("RefreshSpecialOffer", 0.2f);
	}

	public void RefreshSpecialOffer(){
		//Show offer from progress 5 and only if not purchased already
		if(PlayerDataManager.Instance.GetPlayerProgress() >= 5 && ArtifactDataManager.Instance.GetArtifactLevel((int)Artifacts.PodBank) == 0){
			ShowSpecialOffer();
		}else{
			HideSpecialOffer();
		}
	}

	void ShowSpecialOffer(){
		nameLabel.text = ArtifactDB.Instance.GetRow(ArtifactDB.rowIds.StemoPodBank).GetStringDataByIndex(GameManager.language);
		infoLabel.text = string.Format(UIDB.Instance.GetRow(UIDB.rowIds.PodBankInfo).GetStringDataByIndex(GameManager.language),ArtifactDataManager.Instance.GetPowerValue((int)Artifacts.PodBank));
		
		amountLeftLabel.text = string.Format(UIDB.Instance.GetRow(UIDB.rowIds.ItemsLeft).GetStringDataByIndex(GameManager.language), 1);

		specialOfferGroup.SetActive(true);
	}

	void HideSpecialOffer(){
		specialOfferGroup.SetActive(false);
	}
}
