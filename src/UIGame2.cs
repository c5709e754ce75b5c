/*
 * Runs the in-game HUD with an arrow-style weapon selector. Start reads the player, the defence,
 * the active items and the starting gold. It fills the main skill button and as many sub-skill
 * buttons as both lists allow, and it creates a Tapjoy pause placement. The handlers pause,
 * resume, exit, cycle weapons, fire items and shoot. EndGame opens the result panel at once and
 * creates a win or loss placement, which Update shows once content is available. Update waits for
 * GameManager to initialize, then refreshes HP, the damage overlay, the reload count, the enemies
 * left and a gold counter that climbs by one per frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TapjoyUnity;

public class UIGame2 : MonoBehaviour {

	public Character			_player;
	public Character			_defence;

	public GameObject			_panelMenu;
	public GameObject			_panelResult;

	public Slider				_sliderHP;
	public Text					_textHP;
	public Text					_textReload;
	public Text					_textEnemyCount;

	public Text					_textGoldCount;
	private int					_goldView;

	public Image				_imageDamage;

	public UISkillButton		_btnWeapon;
	public GameObject			_btnShoot;
	public UISkillButton[]		_btnSubWeapon;
	public Text					_textResult;

	private bool				_isEnd;
	private bool				_isWin;
	private float				_endTime;
	private bool				_isMenu;
	public UIReloadBar			_reloadBar;
	public GameObject			_panelCursor;

	public Button				_btnShot;

	private TJPlacement 				_resultPlacement;
	private TJPlacement 				_pausePlacement;

	// Use this for initialization
	void Start () {
		_player = GameManager.Instance()._player;
		_defence = GameManager.Instance()._defence;

		_isMenu = false;
		// The displayed gold starts at the saved money and rises in Update toward saved plus
		// in-game money.
		_goldView = GameData.Instance()._curMoney;

		_panelResult.SetActive( false );
		_btnShoot.SetActive( true );
		
		GameManager.Instance().SelectDefaultLanguage();

		_btnWeapon.SetSkill( _player.curSkill, _player._curSkill );
		int size = GameManager.Instance ()._skillActive.Length;
		// Limits the loop to the smaller of the active-item count and the button count. Button i
		// gets item i and index i, and OnClickSubWeapon uses that index into _skillActive.
		if( size > _btnSubWeapon.Length ){
			size = _btnSubWeapon.Length;
		}
		for( int i = 0; i < size; i++ ){
			_btnSubWeapon [i].SetSkill( GameManager.Instance ()._skillActive[i], i );
		}

		SoundManager.Instance ().playBGMSound ("SoundU/Breakdown");

		if( TapjoyManager.Instance() != null ){
			// Created here so that OnClickMenu only has to check availability and show it.
			_pausePlacement = TapjoyManager.Instance().Create("User Pause");			
		}



	}

	void GameManagerCreateComplete()
	{

	}


	public void OnClickMenu()
	{
		_panelMenu.SetActive( !_panelMenu.activeSelf );
		_btnShoot.SetActive( !_panelMenu.activeSelf );
		Time.timeScale = _panelMenu.activeSelf ? 0 : 1;
		// _isMenu follows the panel state, so the Escape check in Update picks resume or menu
		// correctly.
		_isMenu = _panelMenu.activeSelf;
		SoundManager.Instance().playUIClickSound();
		
		// The pause placement is offered only when the menu has just opened.
		if(_isMenu && TapjoyManager.Instance() != null)
		{
		print("Tapjoy - pause");
			if (TapjoyManager.Instance().IsContentAvailable(_pausePlacement))
			{
				print("Tapjoy - pause enable");
				TapjoyManager.Instance().ShowPlacement(_pausePlacement);
			}
		}

	}

	public void OnClickResume()
	{
		_panelMenu.SetActive( false );
		_btnShoot.SetActive( true );
		Time.timeScale = 1;
		_isMenu = false;
		SoundManager.Instance().playUIClickSound();
	}

	public void OnClickExit()
	{
		Time.timeScale = 1;
		GameManager.Instance().ClearGame();
		SceneManager.Instance().ChangeNextScene( SCENETYPE.MISSION );
		SoundManager.Instance().playUIClickSound();
	}

	public void OnClickWeapon( bool i_isLeft )
	{
		if( _player == null ){
			_player = GameManager.Instance()._player;
		}
		bool isSelect = false;
		// Steps through the five slots with wraparound and skips empty ones. For example, at slot
		// 0 going left with slot 4 empty, it tries 4 and lands on 3. If only the current slot
		// holds a skill, the search comes back to it.
		int idx = _player._curSkill;
		while( isSelect == false ){
			idx = i_isLeft ? idx-1 : idx+1;
			if( idx < 0 ){
				idx = 4;
			}
			if( idx >= 5 ){
				idx = 0;
			}
			if( _player._skill[idx] != null ){
				isSelect = true;
			}
		}
		// The button refresh and the click sound happen only when SelectSkill returns true.
		bool isActive = _player.SelectSkill( idx );

		if( isActive ){
			_btnWeapon.SetSkill( _player.curSkill, _player._curSkill );
			SoundManager.Instance().playSound( "SoundU/UI_Button_Click");
		}
	}

	public void OnClickSubWeapon( int i_idxButton )
	{
		Skill skill = GameManager.Instance()._skillActive[i_idxButton];
		// An item with no charges does nothing, not even the click sound.
		if( skill._count <= 0 ){
			return;
		}
		skill.InitShoot( _player, Vector3.zero );
		// Fires from the fixed point (1, 12) along the fixed direction (0.588, 0.5), not from any
		// aim input.
		Vector3 pos = new Vector3( 1, 12 );
		Vector3 baseDir = new Vector3( 1.0f * 0.588f, 1.0f * 0.5f );
		if( skill.SkillShoot( _player, pos, baseDir, true ) ){
			// A charge is spent only when SkillShoot reports success. It is taken from GameData's
			// stored item at the same index.
			GameData.Instance()._itemSkill[i_idxButton]._count--;
		}

		SoundManager.Instance().playUIClickSound();
	}

	public void OnClickShot()
	{
		GameManager.Instance().Shoot();
	}

	public void EndGame( bool i_isWin )
	{
		_btnShoot.SetActive( false );

		_isWin = i_isWin;
		_isEnd = true;
		// The result panel opens at once. The placement is only created here; Update shows it.
		_panelResult.SetActive( true );
		if( TapjoyManager.Instance() != null ){
			if( i_isWin ){
				_resultPlacement = TapjoyManager.Instance().Create("Achievement");
			}
			else{
				_resultPlacement = TapjoyManager.Instance().Create("Failure");
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// Skips the whole frame until GameManager exists and reports _isInit, because everything
		// below reads its player, wave and counters.
		if (GameManager.Instance () == null || !GameManager.Instance ()._isInit ) {
			return;
		}
		if( !_isEnd ){
			if( Input.GetKeyDown (KeyCode.Escape) ){
				if( _isMenu ){
					OnClickResume ();
				}
				else{
					OnClickMenu ();
				}
				return;
			}
		}

		float hpRate = _defence.GetHPRate ();
		_sliderHP.value = hpRate;
		// Negative hp is shown as "0".
		string hpStr = _defence._hp >= 0 ? _defence._hp.ToString () : "0";
		_textHP.text = hpStr + " / " + _defence._hpMax;

		// The overlay shows at 40% HP or less; for example, 40 of 100 HP turns it on.
		_imageDamage.gameObject.SetActive ( hpRate <= 0.4f );

		// With no current skill, both sides read 0 and the text is "0 / 0".
		int reload = _player.curSkill != null ? _player.curSkill._info._reload : 0;
		_textReload.text = (_player.curSkill != null ? reload - _player.curSkill._reload : 0) + " / " + reload;
		WaveInfo curWave = GameManager.Instance ().GetCurWave ();
		_textEnemyCount.text = (curWave._count - GameManager.Instance ()._curKillCount).ToString();

		string gold = _goldView.ToString("N0" );
		// Number format with no decimals, e.g. "1,250".
		_textGoldCount.text = gold;
		// Moves one unit per frame, so a 100-gold gap takes 100 frames to close.
		if( _goldView < GameData.Instance()._curMoney + GameManager.Instance()._moneyInGame ){
			_goldView++;
		}

		if( _player.curSkill != null && _player.curSkill._isReloading && !_reloadBar.gameObject.activeSelf ){
			_reloadBar.StartReload( _player.curSkill );
		}

		// Tried on every frame after the game ends, for as long as the placement reports content.
		if(_isEnd && TapjoyManager.Instance() != null && TapjoyManager.Instance().IsContentAvailable(_resultPlacement))
			 TapjoyManager.Instance().ShowPlacement(_resultPlacement);
	}
}
