/*
 * Drives the in-game HUD. Start pulls the player and the defended character from GameManager,
 * selects weapon 0 and gives each weapon button its skill. The button handlers pause, resume,
 * leave the game or fire through GameManager. Update mirrors the defence HP, the reload count and
 * the enemies left on every frame. EndGame sets _isEnd; from then on Escape no longer toggles the
 * menu, and Update counts to three seconds before it opens the result panel. Time.timeScale works
 * as the pause switch, so exit and resume set it back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;



public class UIGame : MonoBehaviour {

	public Character			_player;
	public Character			_defence;

	public GameObject			_panelMenu;
	public GameObject			_panelResult;

	public Slider				_sliderHP;
	public Text					_textHP;
	public Text					_textReload;
	public Text					_textEnemyCount;
	public GameObject[]			_btnWeapon;
	public GameObject			_btnShoot;
	public GameObject[]			_btnSubWeapon;
	public Text					_textResult;

	private bool				_isEnd;
	private float				_endTime;
	private bool				_isMenu;
	public UIReloadBar			_reloadBar;
	public GameObject			_panelCursor;

	// Use this for initialization
	void Start () {
		_player = GameManager.Instance()._player;
		_defence = GameManager.Instance()._defence;

		// Placing the enlarged scale and the cursor on button 0 happens before the buttons receive
		// their skills.
		this.OnClickWeapon( 0 );

		_isMenu = false;

		_panelResult.SetActive( false );
		_btnShoot.SetActive( true );

		GameManager.Instance().SelectDefaultLanguage();

		// Sends a skill to exactly five buttons, from five skill slots. DontRequireReceiver lets a
		// button with no SetSkill handler ignore the message.
		for( int i = 0; i < 5; i++ ){
			_btnWeapon[i].SendMessage ("SetSkill", _player._skill[i], SendMessageOptions.DontRequireReceiver );
		}
	}


	public void OnClickMenu()
	{
		_panelMenu.SetActive( !_panelMenu.activeSelf );
		_btnShoot.SetActive( !_panelMenu.activeSelf );
		// Follows the panel's new state: opening it sets timeScale to 0 and freezes time-scaled
		// updates, and a second click sets it back to 1.
		Time.timeScale = _panelMenu.activeSelf ? 0 : 1;
		_isMenu = true;
	}

	public void OnClickResume()
	{
		_panelMenu.SetActive( false );
		_btnShoot.SetActive( true );
		Time.timeScale = 1;
		_isMenu = false;
	}

	public void OnClickExit()
	{
		Time.timeScale = 1;
		GameManager.Instance().ClearGame();
		SceneManager.Instance().ChangeNextScene( SCENETYPE.MISSION );
	}

	public void OnClickWeapon( int i_idxButton )
	{
		// Falls back to GameManager's player when the field is not set yet.
		if( _player == null ){
			_player = GameManager.Instance()._player;
		}
		_player.SelectSkill( i_idxButton );

		// Active btn
		for( int i = 0; i < _btnWeapon.Length; i++ ){
			_btnWeapon[i].transform.localScale = Vector3.one;
		}
		_btnWeapon[i_idxButton].transform.localScale = new Vector3( 1.1f, 1.1f );

		// Moves the cursor under the chosen button. SetAsFirstSibling draws it behind that
		// button's other children.
		_panelCursor.transform.parent = _btnWeapon[i_idxButton].transform;
		_panelCursor.transform.localPosition = new Vector3( 0, 4 );
		_panelCursor.transform.localScale = Vector3.one;
		_panelCursor.transform.SetAsFirstSibling();
	}

	public void OnClickSubWeapon( int i_idxButton )
	{
		GameManager.Instance().ShootActiveSkill( i_idxButton );
	}

	public void OnClickShot()
	{
		GameManager.Instance().Shoot();
	}

	public void EndGame( bool i_isWin )
	{
		string label = i_isWin ? "WIN" : "LOSE";
		_textResult.text = SmartLocalization.LanguageManager.Instance.GetTextValue( label );
		_textResult.gameObject.SetActive( true );
		_btnShoot.SetActive( false );
		_isEnd = true;
		// Restarts the timer that Update uses for the three-second delay before the result panel
		// appears.
		_endTime = 0;

		if( TapjoyManager.Instance() != null ){
			if(!i_isWin){
				TapjoyManager.Instance().Init("Failure");
			}
		}
	}

	// Update is called once per frame
	void Update () {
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
		else{
			_endTime += Time.deltaTime;
			if( _endTime >= 3 ){
				_panelResult.SetActive( true );
			}
		}

		float hpRate = _defence.GetHPRate();
		_sliderHP.value = hpRate;
		_textHP.text = _defence._hp + " / " + _defence._objinfo._health;

		int reload = _player.curSkill._info._reload;
		// Shows the shots left, e.g. reload 6 with _reload 2 gives "4 / 6".
		_textReload.text = (reload - _player.curSkill._reload) + " / " + reload;
		WaveInfo curWave = GameManager.Instance ().GetCurWave ();
		_textEnemyCount.text = (curWave._count - GameManager.Instance ()._curKillCount).ToString();

		// Starts the bar only while it is hidden, so one reload does not restart it on every
		// frame.
		if( _player.curSkill._isReloading && !_reloadBar.gameObject.activeSelf ){
			_reloadBar.StartReload( _player.curSkill );
		}
	}
}
