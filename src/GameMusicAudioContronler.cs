/*
 * Plays one background track and a pool of short sound effects through Unity AudioSources, with
 * clips picked by the integer constants declared below. Background calls check GlobalGameDate.eoa
 * and effect calls check GlobalGameDate.isEffectMusic, and a request is dropped when its flag is
 * false. bCheckBgPlay records whether music is meant to run and cBgaCurrent which clip index is
 * loaded, so BGMusicPlay(int) can skip work when the same track is asked for again.
 * SetArrayBGMusicPlay sets up a random playlist: the first clip plays once, and then each
 * LateUpdate, CheckBgArrayPlay picks a random clip from the stored range whenever the source has
 * gone silent.
 */
using UnityEngine;

public class GameMusicAudioContronler : MonoBehaviour {

    /// <summary>
    /// Indices into mBGMusicArray, passed to BGMusicPlay(int), SetArrayBGMusicPlay and
    /// PlayGameBgMusic; the array assigned in the inspector must hold a clip at each index that is
    /// used.
    /// </summary>
    public const int mBGThemeMusic = 0;               //主题音乐
    public const int mBGReadyMusic = 1;               //准备界面音乐
    public const int mBGNewGoodMusic = 2;             //新品开创
    public const int mBGPlayMusic = 3;                //游戏音乐
    public const int mBGMerryMusic = 4;               //欢乐
    public const int mBGVictoryMusic = 5;             //胜利
    public const int mBGAsunderMusic = 6;             //分离 
    public const int mBGMusicCount = 10;

    /// <summary>
    /// Indices into mEffectClip for PlayEffectSound; an index past the end of the inspector array
    /// throws IndexOutOfRangeException.
    /// </summary>
    public const int mSeTapClick = 0;               //砸击游戏总界面中的'砸'字时的音效
    public const int mSeReady = 8;                  //‘预备’二字的音效
    public const int mSeClickBarPhone = 9;          //砸击UI界面上Logo图标的音效
    public const int mSeClickBegin =10;             //单击Logo旁边‘游戏开始’字样的音效 
    public const int mSeClickWanPhone = 11;         //点击‘玩手机’的音效
    public const int mSeClickRenPhone = 12;         //职场白领点击手机图标音效
    public const int mSeClickActorPahone = 13;      //娱乐名人手机图标音效
    public const int mSeClickGoddessPhone = 14;     //小萌女神点击手机图标音效
    public const int mSeClickMilionairePhone =15;   //亿万富豪点击手机图标音效
    public const int mSeCaptivity = 16;             //‘被困住了’手机失灵音效
    public const int mSeNoCaptivity =17;            //‘终于解放了’手机挂掉后，解除被困住了音效
    public const int mSeClickMine =18;              //点击摇钱树的音效
    public const int mSeClickGoods =19;             //点击商店大报纸的音效
    public const int mSeClickTool =20;              //点击工具的音效
    public const int mSeBlackPhoneVoice =21;        //手机挂断时，瞬间噪点出现的音效
    public const int mSeClickBlackPhone =22;        //点击手机，游戏总界面音效
    public const int mSeClickBlackPhoneGirl =23;    //点击手机上妹子的音效
    public const int mSeShowBlackPhone =24;         //手机界面全部走出来的音效
    public const int mSeSureLevel =25;
    public const int mSeClickMusic =26;             //点击音乐按钮音效
    public const int mSeSilver =27;                 //点击银行图标音效，或者点击购买、兑换界面出现的音效
    public const int mSeRank =28;                   //点击开红花或者翘大拇指时的音效
    public const int mSeOperationClient =29;        //客户端与服务器之间操作过程的音效
    public const int mSeReadyBuyGood =30;           //点击商店图标的音效
    public const int mSeWordWarning =31;            //游戏中‘你的记录超越了...’提示音效
    public const int mSeClickLuckyCard =32;         //兑奖界面的大卡出现时的音效
    public const int mSeCutDown =33;                //倒计时最后5秒的读秒音效
    public const int mSeCutDownQuickly =34;         //倒计时的嗖嗖嗖音效
    public const int mSeClickGame =35;              //单击‘玩手机’图标音效
    public const int mSeGameMenu =36;               //单击游戏中菜单图标音效
    public const int mSeGameNext =37;               //单击‘下一关’字样的图标音效   
    public const int mSeGameClose =38;              //关闭按钮的点击音效
    public const int mSeClickFF =39;                //FF计划的音效
    public const int mSeMoveCount =40;              //数字滚动的音效
    public const int mSeLightning =41;              //游戏中闪电帮助图标音效
    public const int mSePropeller =42;              //游戏中螺旋桨道具图标音效
    public const int mSeHorn =43;                   //游戏中喇叭图标音效
    public const int mSeStone =44;                  //砸击过程中手机外壳自身的声音音效
    public const int mSeBegin =45;                  //是否开始游戏对话框中｀开始｀按钮的音效
    public const int mSeMiniBlook =46;              //屏幕上慢慢出现的大黄发射板音效
    public const int mSeGold =47;                   //得到或者购买钻石的音效
    public const int mSeCoin =48;                   //得到金币的音效
    public const int mSeCue =49;                    //游戏总界面提示音效
    public const int mSeGameFail = 50;                 //游戏中倒计时结束或游戏结束   胜利过关的音效
    public const int mSeLawyuerMusic = 51;                 //点击骂人手机界面出来的音效
    public const int mSeLawyuerSpell = 52;                 //骂人我警告手机 申请法律援助按钮音效
    public const int mSeReady2 = 53;              //游戏总界面的新手礼包的音效
    public const int mSePoint = 54;                   //得到积分后  点击积分图标  所定义的总积分的音效
    public const int mSeCue_Water = 55;                //桶装水兑换界面的闪烁音效
    public const int mSeInterruppt = 56;                //逃跑过关界面的进入音效
    public const int mSeJump = 57;                //显示逃跑过关界面的跳跃音效
    public const int mSeEffectCount = 58;

    /// <summary>
    /// Source constants index mSpecialAudioSource and clip constants index mSpecialAudioClip, and
    /// they are passed as the two arguments of PlaySpecialSound and PlaySpecialSoundNow.
    /// </summary>
    public const int mSpecialSource0 = 0;
    public const int mSpecialSource1 = 1;
    public const int mSpecialSource2 = 2;
    public const int mSpecialSource3 = 3;
    public const int mSpecialClip11 = 11;
    public const int mSpecialClip12 = 12;
    public const int mSpecialClip13 = 13;
    public const int mSpecialClip14 = 14;
    public const int mSpecialClip15 = 15;

    public AudioSource mBGMusic;           //背景音乐
    public AudioClip[] mBGMusicArray;

    /// <summary>
    /// A pool of sources, so effects can overlap, one per source; PlayEffectSound takes the first
    /// idle one.
    /// </summary>
    public AudioSource[] mEffectAudioSource;   //音效
    public AudioClip[] mEffectClip;

    public AudioSource[] mSpecialAudioSource; //特殊音效
    public AudioClip[] mSpecialAudioClip;

    /// <summary>
    /// Read only in StartBackGroundMusic: when set, the clip already on mBGMusic starts playing at
    /// Start.
    /// </summary>
    public bool cBgaArrayPlay;               //音乐数组播放

    /// <summary>
    /// True while music is meant to be running. Every play call sets it and only BGMusicPause
    /// clears it, so a track that ends on its own still leaves it true.
    /// </summary>
    private bool bCheckBgPlay;                //检测背景音乐
    /// <summary>
    /// Index of the clip last loaded from mBGMusicArray. It is -1 until a track is picked by index,
    /// so the first BGMusicPlay(int) always loads a clip.
    /// </summary>
    private int cBgaCurrent = -1;            //当前播放音乐

    /// <summary>
    /// Set by SetArrayBGMusicPlay and cleared by the single-track play calls; while it is set,
    /// CheckBgArrayPlay refills the source when it stops.
    /// </summary>
    public bool bBgaArray;                   //音乐数组播放
    /// <summary>
    /// Bounds for Random.Range in the playlist: start is inclusive and end exclusive, so 3 and 6
    /// pick among 3, 4 and 5.
    /// </summary>
    private int cBgaStart = -1;              //开始音乐
    private int cBgaEnd = -1;                //结束音乐

    // 开始播放背景音乐
    void StartBackGroundMusic()
    {
        // Plays whatever clip mBGMusic already holds; bBgaArray is cleared either way, so no
        // playlist runs from a fresh start.
        if (cBgaArrayPlay && GlobalGameDate.eoa)
        {
            bCheckBgPlay = true;
            mBGMusic.Play();
        }
        bBgaArray = false;
    }

    // 播放循环音乐
    public void BGMusicPlay()
    {
        // Resumes without touching the clip, loop or playlist state, and does nothing when
        // bCheckBgPlay is already true.
        if (!GlobalGameDate.eoa) {
			return;		
		}
		if (!bCheckBgPlay) {
			bCheckBgPlay = true;
			mBGMusic.Play ();	
		}
    }

    // 播放指定的背景音乐
    public void BGMusicPlay(int index)
    {
        if (!GlobalGameDate.eoa) {
			return;
		}
        // Skips everything when music is flagged on and index is already current, so calling this
        // on every screen does not restart the track; after a pause the same index plays again.
        if (!bCheckBgPlay || cBgaCurrent != index)
        {
            bCheckBgPlay = true;
			// The clip is swapped only when none is set or the index changed; the null check
			// covers a source with no clip while cBgaCurrent already matches.
			if (mBGMusic.audio.clip == null || cBgaCurrent != index) {				
	            mBGMusic.audio.clip = mBGMusicArray[index];
				cBgaCurrent = index;
			}
	        mBGMusic.loop = true;
			bBgaArray = false;
            mBGMusic.Play();
        }
    }

    // 播放数组中指定范围内的音乐片段
    public void SetArrayBGMusicPlay(int index, int start, int end)
    {
        if (!GlobalGameDate.eoa)
        {
			return;
		}
        // The same early exit as BGMusicPlay(int) applies here, so a call with the current index
        // while music is flagged on leaves the stored start and end unchanged.
        if (!bCheckBgPlay || cBgaCurrent != index)
        {
            bCheckBgPlay = true;
			if (mBGMusic.audio.clip == null || cBgaCurrent != index) 
			{
	            mBGMusic.audio.clip = mBGMusicArray[index];
				cBgaCurrent = index;
			}
	            // Looping is off so the clip ends, which lets CheckBgArrayPlay follow it with a
	            // random clip from start to end.
	            mBGMusic.loop = false;
            bBgaArray = true;
            cBgaStart = start;
            cBgaEnd = end;
            mBGMusic.Play();
        }
    }

    // 暂停背景音乐
    public void BGMusicPause()
    {
        // Clearing bCheckBgPlay also stops CheckBgArrayPlay, which would otherwise treat the
        // paused source as finished and start a new clip.
        if (bCheckBgPlay)
        {
            bCheckBgPlay = false;
            mBGMusic.Pause();
        }
    }

    //检查背景音乐是否播放
    public bool CheckBGMusicPlay()
    {
        // Reports the flag rather than AudioSource.isPlaying, so it stays true after a non-looping
        // clip finishes.
        return bCheckBgPlay;
    }

    // 播放音效
    public void PlayEffectSound(int index)
    {
        if (GlobalGameDate.isEffectMusic)
        {
            // Scans for an idle source. If every source is busy the effect is dropped; with four
            // sources, for example, a fifth overlapping effect makes no sound.
            for (int i = 0; i < mEffectAudioSource.Length; i = i + 1)
            {
                if (!mEffectAudioSource[i].isPlaying)
                {
                    mEffectAudioSource[i].audio.clip = mEffectClip[index];
                    mEffectAudioSource[i].loop = false;
                    mEffectAudioSource[i].Play();
                    break;
                }
            }
        }
    }

    // 播放特殊音效
    public void PlaySpecialSound(int source, int clip)
    {
        if (GlobalGameDate.isEffectMusic)
        {
            // A busy source is left alone so its current clip finishes; PlaySpecialSoundNow below
            // overrides it instead.
            if (!mSpecialAudioSource[source].isPlaying)
            {
                mSpecialAudioSource[source].audio.clip = mSpecialAudioClip[clip];
                mSpecialAudioSource[source].loop = false;
                mSpecialAudioSource[source].Play();
            }
        }
    }

    // 特殊音效直接播放
    public void PlaySpecialSoundNow(int source, int clip)
    {
        // Replaces whatever the source is playing and restarts it with the new clip.
        if (GlobalGameDate.isEffectMusic)
        {
            mSpecialAudioSource[source].audio.clip = mSpecialAudioClip[clip];
            mSpecialAudioSource[source].loop = false;
            mSpecialAudioSource[source].Play();
        }
    }

    // 检测特殊音效是否播放
    public bool GetSpecialSoundPlay(int source)
    {
        // Reads isPlaying on the source directly, without checking isEffectMusic.
        if (!mSpecialAudioSource[source].isPlaying)
        {
            return false;
        }
        return true;
    }

    // 初始化游戏背景音乐
    public void PlayGameBgMusic(int mScreen)
    {
        if (!GlobalGameDate.eoa)
        {
            return;
        }
        // Unlike BGMusicPlay(int), this always reloads the clip and calls Play, even when mScreen
        // is already current.
        bCheckBgPlay = true;
        mBGMusic.audio.clip = mBGMusicArray[mScreen];
        cBgaCurrent = mScreen;
        mBGMusic.loop = true;
        bBgaArray = false;
        mBGMusic.Play();
    }

    // 检测数组背景音乐是否播放
    void CheckBgArrayPlay()
    {
        // bCheckBgPlay in the condition keeps a paused source from counting as finished, and eoa
        // turning false halts the playlist.
        if (GlobalGameDate.eoa && bBgaArray && bCheckBgPlay && !mBGMusic.isPlaying)
        {
            // Random.Range with ints excludes cBgaEnd; when start equals end it returns start, so
            // the same clip repeats.
            int mRandom = Random.Range(cBgaStart, cBgaEnd);
			mBGMusic.audio.clip = mBGMusicArray[mRandom];
			cBgaCurrent = mRandom;
            mBGMusic.loop = false;
            mBGMusic.Play();
        }
    }
    void Start()
    {
        StartBackGroundMusic();
    }
    /// <summary>
    /// Runs after all Update calls each frame, so a finished playlist clip is followed within one
    /// frame.
    /// </summary>
    void LateUpdate()
    {
        CheckBgArrayPlay();
    }
}
