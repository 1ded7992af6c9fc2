/*
 * Runs the gacha scene, starting with Start, which loads the saved coin count. Pressing the gacha
 * button deducts 500 coins, draws a costume id by probability, picks the pot gem texture from its
 * grade, records whether the costume is new and saves it as owned. onZoomInCamera then runs a
 * coroutine that shrinks the orthographic size to a target and fires ShowResult on the main
 * animator. When onShowResult is called, it shows the result panel and, for a new costume, the
 * celebration. Back, play and regotcha buttons write PlayerPrefs flags and load a scene, while
 * _isBackBlock holds off Escape from the draw until onShowResult.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class GotchaManager : MonoBehaviour
{
  /// <summary>
  /// Set in Awake and cleared in OnDestroy, so it is null outside this object's lifetime.
  /// </summary>
  public static GotchaManager _instance = null;

  private int _gotchaCostumeId = default(int);
  /// <summary>
  /// Setting the id also refreshes the name text and thumbnail. The thumbnail is swapped only when
  /// the id is below the sprite array length and the sprite is not null; otherwise the previous
  /// image stays.
  /// </summary>
  public int gotchaCostumeId
  {
    get
    {
      return _gotchaCostumeId;
    }
    set
    {
      _gotchaCostumeId = value;
      if (_costumeNameText)
      {
        _costumeNameText.text = this.gotchaCostumeName;
      }
      if (_costumeImage)
      {
        ImageContainerManager _imgContainerManager = DontDestroyManager.instance._imageContainerManager;
        if (_gotchaCostumeId < _imgContainerManager._costumeTumbSprites.Length)//범위 체크
        {
          Sprite _costumeSprite = _imgContainerManager._costumeTumbSprites[_gotchaCostumeId];
          if (_costumeSprite != null)
          {
            _costumeImage.sprite = _costumeSprite;
          }
        }
      }
    }		
  }

  private int _coin = default(int);
  /// <summary>
  /// Every assignment updates the coin text and shows the regotcha button only at 500 or more
  /// coins: 499 hides it, 500 shows it. Each assignment also calls GLManager.SaveDataForGotcha, so
  /// even the load in Start triggers a save.
  /// </summary>
  public int coin 
	{

		get
		{
			return _coin;
		}
		
		set
		{
			_coin = value;	
      if (_coinText != null)
			{
				_coinText.text = _coin.ToString();
			}
			if(_regotchaButton != null)
			{
        // 500 matches the cost subtracted in onClickGotchaButton.
        bool _isShowGotchaButton = _coin >= 500;
        _regotchaButton.SetActive(_isShowGotchaButton);
			}			
			GLManager.SaveDataForGotcha();
		}	
  }

  public Canvas _mainCanvas;
  public Animator _mainAnimator;
  public Animator _gotchaButtonAnimator; 
  public Animator _gotchaAnimator; 
  public GameObject _defaultPanel;
  public GameObject _gotchaPanel;
  public GameObject _resultPanel;

  public Texture2D[] _resultPotGems;
  public Material _resultPotGemMaterial;

  public GameObject _gotchaButton;
  public GameObject _regotchaButton;

  public Image _costumeImage;
  public Text _costumeNameText;
  public Text _coinText;

  public GameObject _pollenParticleSystem;
  public GameObject _newEffect;

  public GameObject _dwarfObject;
  public GameObject _dwarfCelebrationObject;
  public GameObject _dwarfCelebrationRight;
  public GameObject _dwarfCelebrationLeft; 

  public float _cameraZoomInDelayTime = default(float);
  public float _cameraZoomInStepValue = default(float);
  public float _targetValueDefault = default(float);
  public float _targetValue16_9 = default(float);
  public float _targetValue4_3 = default(float);
 

  private bool _isNew = default(bool);
  private bool _isBackBlock = default(bool);

  public string gotchaCostumeName
	{
		get
		{
      // Reads the Cos_Name column of the costume table row indexed by the current id.
      return GLManager.costumeDataTableList[this.gotchaCostumeId]["Cos_Name"].ToString();
		}
	} 

	/// <summary>
	/// Returns true only when the id was absent, in which case it appends the id to both the saved
	/// comma list and StoreManager's ownedCostumesId and saves the OWNEDCOSTUMESID entry. Example:
	/// saved "1,4" with id 7 becomes "1,4,7" and returns true; id 4 returns false and saves
	/// nothing.
	/// </summary>
	public bool AddOwnedCostumeById(int costumeId)
	{
		string _ownedCostumeIdsSaveDataString = GLManager.saveDataTableList[(int)E.SAVEDATATYPE.OWNEDCOSTUMESID]["saveValue"].ToString(); 
		string[] _ownedCostumeIdsSaveDataArray = _ownedCostumeIdsSaveDataString.Split(',');
		List<string> _mergedOwnedCostumeIdsList = new List<string>(_ownedCostumeIdsSaveDataArray);
	
		// Matching is on whole tokens after the split, so id 1 does not match a saved "11".
		bool _isNewCostume = !_mergedOwnedCostumeIdsList.Contains(costumeId.ToString());
		if(_isNewCostume)
		{
			_mergedOwnedCostumeIdsList.Add(costumeId.ToString());
      StoreManager._instance.ownedCostumesId.Add(costumeId.ToString());     
      _ownedCostumeIdsSaveDataString = string.Join(",", _mergedOwnedCostumeIdsList.ToArray()); 

			Dictionary<int, string> _dicSaveData = new Dictionary<int, string>
			{
          {(int)E.SAVEDATATYPE.OWNEDCOSTUMESID, _ownedCostumeIdsSaveDataString	},			
			};
			
 			GLManager.SaveDataForGotcha(_dicSaveData);
		}
		return _isNewCostume;
	}
	
	/// <summary>
	/// Same refresh as the coin setter, but without saving.
	/// </summary>
	public void UpdateButtonStatus()
	{
		if (_coinText != null)
		{
			_coinText.text = _coin.ToString();
		}
		
		if (_regotchaButton != null)
		{
      bool _isShowGotchaButton = _coin >= 500;
      _regotchaButton.SetActive(_isShowGotchaButton);			
		}
	}	

	public bool IsOwendCostume(int id)
	{
		string _ownedCostumeIdsSaveDataString = GLManager.saveDataTableList[(int)E.SAVEDATATYPE.OWNEDCOSTUMESID]["saveValue"].ToString(); 
		string[] _ownedCostumeIdsSaveDataArray = _ownedCostumeIdsSaveDataString.Split(',');
		List<string> _ownedCostumeIdsSaveDataList = new List<string>(_ownedCostumeIdsSaveDataArray);

		return _ownedCostumeIdsSaveDataList.Contains(id.ToString());
	}
  
  /// <summary>
  /// The saved selected id is parsed with int.Parse, so it must be a valid integer string. The
  /// method saves only when the new id differs and returns whether it did.
  /// </summary>
  public bool SetSelectedCostumeId(int costumeId)
	{
		int selectedCostumeId = int.Parse(GLManager.saveDataTableList[(int)E.SAVEDATATYPE.SELECTEDCOSTUMEID]["saveValue"].ToString());		
		bool _isDifferentCostume = (selectedCostumeId != costumeId);
		if(_isDifferentCostume)
		{
			Dictionary<int, string> _dicSaveData = new Dictionary<int, string>
			{
				{(int)E.SAVEDATATYPE.SELECTEDCOSTUMEID, costumeId.ToString()	},			
			};
			GLManager.SaveDataForGotcha(_dicSaveData);
		}
		return _isDifferentCostume;		
	}


	void Awake()
	{
		_instance = this;
	}

	void OnDestroy()
	{
		_instance = null;
	}

	// Use this for initialization
	void Start ()
  {
    this.coin = int.Parse(GLManager.saveDataTableList[(int)E.SAVEDATATYPE.COIN]["saveValue"].ToString());
    

  }
	
	// Update is called once per frame
	void Update ()
  {
    // Escape leaves the scene the same way the back button does, except while _isBackBlock is set.
    if (Input.GetKeyDown(KeyCode.Escape) && !_isBackBlock)
    {
      this.onClickBackButton();
    }
  }

  IEnumerator ShowDwarfCelebrationWithDelay(float delayTime)
  {
    yield return new WaitForSeconds(delayTime);
    _dwarfCelebrationObject.SetActive(true);
  }

  /// <summary>
  /// onClickGotchaButton uses grade minus one as the gem texture index, so grade 1 picks
  /// _resultPotGems[0].
  /// </summary>
  int GetCostumeGrade(int costumeId)
  {
    return int.Parse(GLManager.costumeDataTableList[costumeId]["Cos_Grade"].ToString());
  }

  public void ShowPollenParticle()
	{
    if(_pollenParticleSystem == null)
    {
      return;
    }
    // Passing false skips inactive children, so only particle systems under active objects are
    // played.
    ParticleSystem[] _particleSystemList = _pollenParticleSystem.GetComponentsInChildren<ParticleSystem>(false);
    foreach(ParticleSystem _particle in _particleSystemList)
    {
      _particle.Play();
    }
	}

  public void HidePollenParticle()
  {
    if (_pollenParticleSystem == null)
    {
      return;
    }
    ParticleSystem[] _particleSystemList = _pollenParticleSystem.GetComponentsInChildren<ParticleSystem>(false);
    foreach (ParticleSystem _particle in _particleSystemList)
    {
      // Clear removes particles already alive; Stop is not called.
      _particle.Clear();
    }
   
  }

  /// <summary>
  /// costumeId is not read here; the panel content comes from the gotchaCostumeId setter.
  /// </summary>
  public void ShowResult(int costumeId)
	{    
    _resultPanel.SetActive(true);

		SoundManager._instance.PlaySFX(E.SFXTYPE.TRUMPET);	
		ShowPollenParticle();				
	}

	public void HideResult()
	{
		if (!_resultPanel.activeSelf)
		{
			return;
		}
		_resultPanel.SetActive(false);
	}

  /// <summary>
  /// Clears _isBackBlock so Escape works again, hides the dwarf and, for a new costume, plays the
  /// jump sound and shows the celebration after 0.65 seconds.
  /// </summary>
  public void onShowResult()
  {
    _isBackBlock = false;
    _dwarfObject.SetActive(false);
    if (_isNew)
    {
      SoundManager._instance.PlaySFX(E.SFXTYPE.GNOME_JUMP);
      StartCoroutine(ShowDwarfCelebrationWithDelay(0.65f));   
    }
    _mainAnimator.SetTrigger("DefaultPannelShow");
    this.ShowResult(this.gotchaCostumeId);
  }

  /// <summary>
  /// NEW_COSTUME is written only for a new costume; both keys are stored before LoadLevel switches
  /// to the Game scene.
  /// </summary>
  public void onClickBackButton()
  {
    if (_isNew)
    {       
      PlayerPrefs.SetString("NEW_COSTUME", "TRUE");
    }
    PlayerPrefs.SetString("SETVIEW", "Result");
    Application.LoadLevel("Game");
  }
  
  /// <summary>
  /// Saves the drawn costume as selected before returning to Game.
  /// </summary>
  public void onClickPlayButton()
  {
    this.SetSelectedCostumeId(this.gotchaCostumeId);
    PlayerPrefs.SetString("SETVIEW", "Result");
    Application.LoadLevel("Game");
  }

  /// <summary>
  /// Aspects within Approximately of 16:9 or 4:3 use their own target size; any other aspect uses
  /// _targetValueDefault.
  /// </summary>
  IEnumerator ZoomInCamera(float delayTime)
  {
    float cameraSize = Camera.main.orthographicSize;
    float cameraAspect = Camera.main.aspect;

    float apsect16_9 = 16.0f / 9.0f;
    float apsect4_3 = 4.0f / 3.0f;
        
    float realCameraZoomInTargetValue = _targetValueDefault;
    if (Mathf.Approximately(cameraAspect, apsect16_9))
    {
      realCameraZoomInTargetValue = _targetValue16_9;
    }
    else if (Mathf.Approximately(cameraAspect, apsect4_3))
    {
      realCameraZoomInTargetValue = _targetValue4_3;
    }

    // Each pass lowers the size by the step and waits delayTime. Once the size reaches or passes
    // the target, it snaps to the target, waits one second and fires ShowResult. Example: size 5,
    // step 0.5, target 3.8 goes 4.5, 4.0, then 3.5 snaps to 3.8. If the size starts below the
    // target, the loop never runs and ShowResult is not fired.
    while (cameraSize >= realCameraZoomInTargetValue)
    {
      cameraSize = cameraSize - _cameraZoomInStepValue;
      if(cameraSize <= realCameraZoomInTargetValue)
      {
        cameraSize = realCameraZoomInTargetValue;
        Camera.main.orthographicSize = cameraSize;
        yield return new WaitForSeconds(1.0f);        
        _mainAnimator.SetTrigger("ShowResult");      
        yield break;
      }      
      Camera.main.orthographicSize = cameraSize;
      yield return new WaitForSeconds(delayTime);
    }
  }

  public void onZoomInCamera()
  {
    StartCoroutine(ZoomInCamera(_cameraZoomInDelayTime));
  }

	public void onClickGotchaButton()
	{
    // Blocks Escape until onShowResult clears the flag, and the gacha button stops responding for
    // this draw.
    _isBackBlock = true;
    _gotchaAnimator.SetTrigger("Gacha");
    _mainAnimator.SetTrigger("DefaultPannelHide");
    _gotchaButtonAnimator.SetTrigger("GotchaButtonHide");
    Button _gotchaBtn = _gotchaButton.GetComponent<Button>();
    _gotchaBtn.interactable = false;
    
     // The coin setter applies the 500 deduction and saves it immediately.
     this.coin -= 500;
     int _costumeId = DontDestroyManager.instance._probabilityGotchaManager.GetElementByProbability();       
     int _costumeGrade = this.GetCostumeGrade(_costumeId);
     _resultPotGemMaterial.mainTexture = _resultPotGems[_costumeGrade - 1];

     // Ownership must be checked before AddOwnedCostumeById adds the id; after it, every draw
     // would read as already owned.
     _isNew = !this.IsOwendCostume(_costumeId);     
     _newEffect.SetActive(_isNew);
     
     this.AddOwnedCostumeById(_costumeId);   
     // Set last so the result name and image show the costume just drawn.
     this.gotchaCostumeId = _costumeId;     
  }

  public void onClickReGotchaButton()
  {
    // The button is made non-interactable before the scene reloads, so it accepts no further
    // presses.
    Button _reGotchaBtn = _regotchaButton.GetComponent<Button>();
    _reGotchaBtn.interactable = false;

    if (_isNew)
    {
      PlayerPrefs.SetString("NEW_COSTUME", "TRUE");
    }
    Application.LoadLevel("Gotcha");
  }  

  public void onClickShareButton() 
  {
      Debug.Log("[GotchaManager] OnClickShareButton");      
      string _shareTitle = "Lonely One";
			// The message embeds the current costume name; the share is then reported to
			// OPAnalytics under Gacha.
			string _shareMessage = string.Format("I got {0} in #LonelyOne http://link.example/game", this.gotchaCostumeName);      
			ShareManager.ShowNativeSharePopupWithImage(_shareTitle, _shareMessage);  
			OPAnalytics.Share("Gacha");                     
  }  
}
