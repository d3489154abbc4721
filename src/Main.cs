/*
 * Holds game-wide state in one instance that survives scene loads and is reached through
 * GetSingle. It keeps money and progress per mode in save files, keeps the sound settings in
 * PlayerPrefs, and wraps the sound calls. It also offers formatting helpers for money and time,
 * and paces ads.
 */
using UnityEngine;
using Holoville.HOTween;
public class Main : MonoBehaviour {

		public static bool openallmode;
		public ShowFPS showfps;
		public int attack;
		public int money = 821700000;
		public static Main _main;
		public int carid;
		public int nowLevel;
		public int championlevel;
		public CarData nowcarData;
		public bool useAnimate;
		public MiniGameCtrl miniGame;
		public GameRunCtrl gameRunctrl;
		public TimeManagerCtrl timeManager;
		public CarSelectCtrl carselect;
		public GameStartUI gameStartUI;
		public MapCtrl mapCtrl;

		public bool isSoundOn = true;
		public bool isMusicOn = true;
		public string carname="mini";
		/// <summary>
		/// Modes are compared by string value, so any other string matches none of them.
		/// </summary>
		public string mode = ENDLESS;
		public int nextads;
		public static string STORY = "story";
		public static string CHAMPIONSHIP = "championship";
		public static string ENDLESS = "endless";

		void Awake()
		{
				_main = this;
				Load();
				HOTween.EnableOverwriteManager(true);
				timeManager = TimeManagerCtrl.Init();
				timeManager.gameObject.transform.parent = transform;
				
				GameObject.DontDestroyOnLoad(gameObject);
		}
    /// <summary>
    /// Inserts a comma every three digits from the right: 1234567 becomes 1234,567, then 1,234,567.
    /// </summary>
    public static string ReturnMoneytxt(int i)
    {

        string m;
        m = i.ToString();
        for (int ii = 3; ii < m.Length; ii += 4)
        {
            m = m.Insert(m.Length - ii, ",");

        }
        return m;
    }
		
    /// <summary>
    /// Minutes and seconds with hundredths: 125.5 gives 02:05.50.
    /// </summary>
    public static string ReturnTime(float i)
    {
        string m;
        int mint;

        mint = (int)(i / 60f);
        float ms = (i - mint * 60f);
        m = mint.ToString("00") + ":" + ms.ToString("00.00");

        return m;
    }
		public static string ReturnTimeS(float i)
		{
				string m;
				int mint;
				
				mint = (int)(i / 60f);
				float ms = (i - mint * 60f);
				m = mint.ToString("00") + ":" + ms.ToString("00");
				
				return m;
		}

		/// <summary>
		/// Hours and whole minutes from seconds: 7384 gives 02:03.
		/// </summary>
		public static string ReturnDateS(float i)
		{
				string m;
				int mint;
				
				mint = (int)(i / 3600f);
				float ms = (int)((i - mint*3600f)/60f);
				m = mint.ToString("00") + ":" + ms.ToString("00");
				
				return m;
		}

		/// <summary>
		/// Instantiating the Main prefab runs its Awake, which sets _main before the return.
		/// </summary>
		public static Main GetSingle()
		{
				if (!_main)
				{
						Instantiate(Resources.Load("Main"));
				}
				return _main;
		}
		/// <summary>
		/// Shows an interstitial on the third eligible call, then resets the count. Skipped calls
		/// keep counting, so the next eligible call shows one. Story level 0 and players who
		/// removed ads are exempt.
		/// </summary>
		public void showads()
		{
			print("level ? "+GetSingle().nowLevel);
			nextads++;
			if(nextads > 2)
			{
				if(GetSingle().nowLevel>0||GetSingle().mode!=Main.STORY)
				{
					if(PlayerPrefs.GetInt("adsremoved")==0)
					{
						nextads = 0;
						AdmobAd.Instance().Init("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
						AdmobAd.Instance().LoadInterstitialAd();

						AppsFlyer.trackEvent("Ad", "0.001");
						Analytics.gua.sendEventHit("ShowAd", "1", null, -1);
					}
				}
			}

			
		}
		/// <summary>
		/// Money is saved at once in story and endless, but championship money stays only in
		/// memory.
		/// </summary>
		public void AddMoney(int t)
		{
			money+=t;
			if(GetSingle().mode == STORY)
			{
				ES2.Save(money,"story.txt?tag=money");
			}
			if(GetSingle().mode == ENDLESS)
			{
				ES2.Save(money,"endless.txt?tag=money");
			}
		
				

		}
		/// <summary>
		/// Endless uses endless.txt; story and championship share story.txt.
		/// </summary>
		public void Load()
		{
			string modename = "story.txt";
			if(GetSingle().mode == Main.ENDLESS)
			{
				modename = "endless.txt";
			}
			// The attack tag marks that the other three values were saved too; if it is missing,
			// defaults are written.
			if(ES2.Exists(modename+"?tag=attack"))
			{
				attack  = ES2.Load<int>(modename+"?tag=attack");
				money = ES2.Load<int>(modename+"?tag=money");
				carid= ES2.Load<int>(modename+"?tag=carid");
				nowLevel = ES2.Load<int>(modename+"?tag=nowlevel");
			}
			else
			{
				attack = 0;
				nowLevel = 0;
				carid = 0;
				money = 821700000;
				ES2.Save(attack,modename+"?tag=attack");
				ES2.Save(money,modename+"?tag=money");
				ES2.Save(carid,modename+"?tag=carid");
				ES2.Save(nowLevel,modename+"?tag=nowlevel");
			}
			if(ES2.Exists(modename+"?tag=carname"))
			{
				carname = ES2.Load<string>(modename+"?tag=carname");
				nowcarData = new CarData();
				nowcarData.carName = carname;
				nowcarData.LoadData("story.txt");
			}
			// Stored as "True"/"False" strings and missing values default to on.
			isMusicOn = bool.Parse(PlayerPrefs.GetString("music","true"));
			isSoundOn = bool.Parse(PlayerPrefs.GetString("sound","true"));
		}
		public void Save()
		{
			string modename = "story.txt";
			if(GetSingle().mode == Main.ENDLESS)
			{
				modename = "endless.txt";
			}
			ES2.Save(attack,modename+"?tag=attack");
			ES2.Save(money,modename+"?tag=money");
			ES2.Save(carid,modename+"?tag=carid");
			ES2.Save(nowLevel,modename+"?tag=nowlevel");
			if(nowcarData!=null)
			{
				ES2.Save(nowcarData.carName,modename+"?tag=carname");
			}
			PlayerPrefs.SetString("music",isMusicOn.ToString());
			PlayerPrefs.SetString("sound",isSoundOn.ToString());
		}
		public void PlaySoundEffect(string maudioid,float mpitch =1,float mvolume=1,float mdelay =0,float mstartime=0)
		{
			if (isSoundOn)
			{
				// Pitch can only be set when Play returns an object.
				AudioObject temp = AudioController.Play(maudioid, mvolume, mdelay, mstartime);
				if (temp)
				{
					temp.audio.pitch = mpitch;
				}
			}
		}

		public void PlaySoundEffect2(string maudioid)
		{
		
			if (isSoundOn)
			{
				AudioController.Play(maudioid);
				
			}
		}
		public void PlayMyMusic(string mmusicid,float mvolume=1)
		{
				if(isMusicOn)
				{
						AudioController.PlayMusic(mmusicid,mvolume);
				}
		}
}
