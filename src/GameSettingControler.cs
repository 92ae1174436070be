/*
 * Runs the settings window over the GameGUI object. Start binds the buttons' onClick handlers,
 * then InitStart fills in the sprites, the head, name and id, and plays an effect. The two toggles
 * change GlobalGameDate's flags, save them with SaveGameSetting and redraw through ShowMusicState.
 * Each opener first switches this window's buttons off through CTools, then gives the new window a
 * reference back to this one. Close runs only once: it turns the other buttons back on at once and
 * leaves the destroy for the end of the frame.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The settings window: switches the background music and the sound effects on and off (kept
/// with the game's settings, so they stay as set on the next start), shows the player's head,
/// name and id, and opens the avatar picker, the add-friend window and the about panel. Closing
/// turns the buttons of parentObject (the screen that opened it) back on.
/// </summary>
public class GameSettingControler : MonoBehaviour
{
    /// <summary>
    /// Close, music and sound are bound in Start with no null check, so the scene must set them;
    /// head, add-friend and about may be left empty.
    /// </summary>
    public UIEventListener buttonClose;
    public UIEventListener buttonMusic;
    public UIEventListener buttonSound;
    public UIEventListener buttonHead;
    public UIEventListener buttonAddFriend;
    public UIEventListener buttonAbout;

    public UISprite musicSprite;
    public UISprite soundSprite;
    public UISprite headSprite;
    public UILabel nameLabel;
    public UILabel idLabel;

    public GameObject parentObject;

    private GameGUIControler gameGUIControler;
    /// <summary>
    /// True from the first Close until the destroy at the end of that frame, so a second Close in
    /// between does nothing; InitStart clears it.
    /// </summary>
    private bool isClosing;

    void Start()
    {
        // Needs an active object named GameGUI that carries GameGUIControler; otherwise
        // GameObject.Find gives null and GetComponent throws here.
        gameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        buttonClose.onClick = CloseOnClick;
        buttonMusic.onClick = MusicOnClick;
        buttonSound.onClick = SoundOnClick;
        if (buttonHead != null)
            buttonHead.onClick = HeadOnClick;
        if (buttonAddFriend != null)
            buttonAddFriend.onClick = AddFriendOnClick;
        if (buttonAbout != null)
            buttonAbout.onClick = AboutOnClick;
        InitStart();
    }

    public void InitStart()
    {
        isClosing = false;
        // InitStart is public and can run before Start has done the lookup, so it looks GameGUI up
        // itself.
        if (gameGUIControler == null)
            gameGUIControler = GameObject.Find("GameGUI").GetComponent<GameGUIControler>();
        ShowMusicState();
        ResetSetting();
        if (idLabel != null)
            idLabel.text = (string)GlobalGameDate.PlayerID;
        gameGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeSilver);
    }

    void ShowMusicState()
    {
        if (musicSprite != null)
            musicSprite.spriteName = GlobalGameDate.eoa ? "uigamerunmusic1" : "uigamerunmusic2";
        if (soundSprite != null)
            soundSprite.spriteName = GlobalGameDate.isEffectMusic ? "uigameruneffect1" : "uigameruneffect2";
    }

    /// <summary> Shows the head and name again; the avatar picker sends this when it closes </summary>
    public void ResetSetting()
    {
        if (headSprite != null)
            headSprite.spriteName = "GameSet_Head" + GlobalGameDate.PlayerHead;
        if (nameLabel != null)
            nameLabel.text = (string)GlobalGameDate.PlayerName;
    }

    void MusicOnClick(GameObject obj)
    {
        if (GlobalGameDate.eoa)
        {
            GlobalGameDate.eoa = false;
            gameGUIControler.mGameMusicAudioContronler.BGMusicPause();
        }
        else
        {
            GlobalGameDate.eoa = true;
            gameGUIControler.mGameMusicAudioContronler.BGMusicPlay(GameMusicAudioContronler.mBGThemeMusic);
        }
        GlobalGameDate.SaveGameSetting();
        ShowMusicState();
    }

    void SoundOnClick(GameObject obj)
    {
        GlobalGameDate.isEffectMusic = !GlobalGameDate.isEffectMusic;
        // NGUITools gets the new value as well, and the click effect plays only after the flag has
        // been flipped and saved.
        NGUITools.SetSoundOpen(GlobalGameDate.isEffectMusic);
        GlobalGameDate.SaveGameSetting();
        ShowMusicState();
        gameGUIControler.mGameMusicAudioContronler.PlayEffectSound(GameMusicAudioContronler.mSeClickMusic);
    }

    void HeadOnClick(GameObject obj)
    {
        // This window's buttons stay off until the picker closes; the picker's Close turns them on
        // through backform and sends ResetSetting to redraw the head.
        CTools.SetButtonCanOnClick(this.gameObject, false);
        GameObject go = gameGUIControler.ShowGameSettingHead();
        GameSettingHead head = go.GetComponent<GameSettingHead>();
        head.backform = this.gameObject;
    }

    void AddFriendOnClick(GameObject obj)
    {
        CTools.SetButtonCanOnClick(this.gameObject, false);
        GameObject go = gameGUIControler.ShowGameAddFriend();
        GameAddFriendControler addFriend = go.GetComponent<GameAddFriendControler>();
        addFriend.SettingClass = this;
    }

    void AboutOnClick(GameObject obj)
    {
        CTools.SetButtonCanOnClick(this.gameObject, false);
        // Unlike the other two windows, the about panel is built here from the GameAbout prefab.
        // Setting transform.parent keeps the world pose, so the local position and scale are set
        // after it.
        GameObject go = Instantiate(ResourcesManager.instance.GetObj("GameAbout")) as GameObject;
        go.name = "GameAbout";
        go.transform.parent = gameGUIControler.GUIParent;
        go.transform.localPosition = CTools.getVector3(0, 0, 1100);
        go.transform.localScale = Vector3.one;
        GameAboutControler about = go.GetComponent<GameAboutControler>();
        about.parentObject = this.gameObject;
    }

    void CloseOnClick(GameObject obj)
    {
        Close(null);
    }

    public void Close(GameObject obj)
    {
        if (isClosing)
            return;
        isClosing = true;
        // Only the destroy waits for the end of the frame; the buttons below come back at once.
        StartCoroutine(CloseGameObject());
        if (parentObject != null)
        {
            CTools.SetButtonCanOnClick(parentObject, true);
            GameMapControler map = parentObject.GetComponent<GameMapControler>();
            if (map != null)
                map.InitSize();
        }
        if (gameGUIControler.gameShowTopData != null)
            gameGUIControler.gameShowTopData.SetButtonCanOnClick(true);
    }

    IEnumerator CloseGameObject()
    {
        yield return new WaitForEndOfFrame();
        Destroy(this.gameObject);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Home))
        {
            // Escape and Home are held by the same CTools clickable state that the openers switch
            // off.
            if (CTools.GetCanOnClick(buttonClose))
                Close(null);
        }
    }
}
