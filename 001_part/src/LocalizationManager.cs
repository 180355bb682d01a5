/*
 * Holds the game's English and Japanese text and hands out the right variant for the device's
 * system language. Every getter calls getLang on each call, so nothing is cached, no setup call is
 * needed first, and the language is read fresh from Application.systemLanguage every time. Indexed
 * getters differ in base: tips, achievement titles and achievement descriptions take a 1-based
 * index, while costumes, upgrades, move names and tutorial pages take a 0-based one. Indexes are
 * not range-checked, so a bad one throws IndexOutOfRangeException from the array access.
 */
using UnityEngine;

public class LocalizationManager
{
	/// <summary>
	/// Binds to a native function named initLocalization that is linked into the player executable
	/// itself ("__Internal") rather than loaded from a separate library.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("__Internal", EntryPoint="initLocalization")]
	public static extern void initLocalization ();
	
	/// <summary>
	/// English tips, read by getTips with a 1-based index, so getTips(1) returns the first
	/// sentence; entries are matched by position with TIP_TEXT_JP.
	/// </summary>
	public static string[] TIP_TEXT = new string[] {
		"You can earn coins by picking them up on the street, catching the bus, or by achieving jump combos.",
		"You can purchase pretty costumes or fitness upgrade with either coins or notes."
		, "You can get notes by completing certain achievements."
		, "Some obstacles hurts more then others when you hit them, some can even knock you down in one hit."
		, "Pick up the red HP drinks to replenish your health."
		, "Make sure you sprint while you have enough stamina or you will never catch the bus."
		, "Pick up the blue SP drinks to replenish your stamina."
		, "To jump over an obstacle, you can tap or swipe as soon as the button or arrow icons shows up on screen while you are in front of them."
		, "When you jump over an obstacle, you will be given certain amount of coins, depends on the type of jump action performed."
		, "Bags of coins lying around on the street could be worth 10 to 50 coins each."
		, "You can increase your maximum health or stamina, increase your endurance to damages, or improve your stamina recovery rate, all by fitness training at the gym, all you need to do is booking online and pay."
		, "If you perform consecutive jumps without hitting any obstacles, you will gain a combo multiply bonus on the original amount of coins given." };
		
	/// <summary>
	/// Japanese tips matched by position with TIP_TEXT; the embedded \n sequences produce explicit
	/// line breaks when the text is shown.
	/// </summary>
	public static string[] TIP_TEXT_JP = new string[] {
		"バスを追いかけながらコインを拾おう！\n障害物を連続で避けたり、バスに追いついた時にもコインが貰えるよ！",
		"コインやチップが貯まったら、かわいいコスチュームや新しいジャンプ技を購入しよう！"
		,  "チップを手に入れるには、ACHIEVEMENTを達成しよう！"
		,  "障害物にぶつかるとダメージ受けるよ！\n一度の接触でノックダウンしちゃう障害物もあるから気をつけて！"
		,  "HPが減った時は、レッドドリンクを拾って回復しよう！"
		,  "スタミナが沢山ある時は全力疾走しよう！でないと、いつまで経ってもバスに追いつかないよ！"
		,  "スタミナを回復したい時は、ブルードリンクを拾って回復しよう！"
		,  "障害物が見えてきたら、画面をタップもしくは矢印の方向にスワイプしてかっこ良く避けよう！"
		,  "ジャンプ技の種類によってもらえるコイン枚数が変わるよ！\n色々なジャンプの仕方を試そう！"
		,  "道に落ちているコイン袋には10～50枚のコインが入っているよ！"
		,  "GYMBOOKINGでトレーニングして、HPやスタミナの最大値を増やしちゃおう！スタミナ回復速度や持久力も高められるよ！"
		,  "障害物にぶつからずに連続でジャンプ技を決めれば、コインボーナスがどんどん上がるよ！" };
	
	
	/// <summary>
	/// English achievement titles, looked up by getAchievements with a 1-based index. The list ends
	/// with four empty strings, which getAchievements returns unchanged for indexes that reach
	/// them.
	/// </summary>
	public static string[] ACHIEVEMENT_TEXT = new string[] {
		"Newbie Chaser"
		, "Novice Chaser"
		, "Veteran Chaser"
		, "Expert Chaser"
		, "Specialist Chaser"
		, "Master Chaser"
		, "Coins lover" , "Coins collector" , "Coins scavenger" , "Coins harvester" , "Coins master"
		, "Health-conscious" , "Healthy girl" , "Sporty girl" , "Tough girl" , "Fit girl"
		, "Parkour beginner" , "Parkour expert" , "Stylish girl" , "Fashion addict"
		, "Lazy vault expert" , "Reverse vault expert" , "Forward dive expert" , "Tic tac vault expert" , "Kickflip expert"
		, "Wall run expert" , "Cat leap 360 expert" , "Cat roll expert" , "Cat jump expert" , "Somersault 360 expert"
		, "Kick trick expert" , "Vertical run expert"
		, "Red drink lover" , "Red drink lover" , "Red drink addict" , "Blue drink lover" , "Blue drink lover"
		, "Blue drink addict" , "Rich girl" , "Runner" , "Sprinter" , "Pursuer"
 		, "Hasty girl" , "Busy girl" , "Rambling girl" , "Thirsty girl" , "Sophisticated girl" , "Material girl"
 		, "Dirty girl" , "Kool girl" , "Nice girl" , "Great girl" , "Wonderful girl" , "Excellent girl"
 		, "Super girl" , "Awesome girl" , "Marvelous girl" , "Outrageous girl" , "Incredible girl" , "Crazy!!! girl"
 		, "Crazy chase tester" , "Crazy chase player" , "Crazy chase lover" , "Crazy chase fan"
 		, "Crazy chase follower" , "Crazy chase devotee"
 		, "Bus chaser" , "Bus hunter"
 		, string.Empty , string.Empty, string.Empty , string.Empty };
	
	/// <summary>
	/// Japanese achievement titles, matched by position with ACHIEVEMENT_TEXT.
	/// </summary>
	public static string[] ACHIEVEMENT_TEXT_JP = new string[] {
		"NEWチェイサー"
		, "初級チェイサー"
		, "中級チェイサー"
		, "上級チェイサー"
		, "スペシャルチェイサー"
		, "マスター　オブ　チェイサー"
		, "小金持ち"
		, "金持ち"
		, "大金持ち"
		, "賞金稼ぎ"
		, "コインマスター"
		, "ヘルスコンシャス"
		, "ヘルシー"
		, "スポーティ"
		, "タフ"
		, "フィット"
		, "初級パルクーラー"
		, "上級パルクーラー"
		, "スタイリッシュ"
		, "ファッション"
		, "Lazy Vault 上級者"
		, "Reverse Vault 上級者"
		, "Forward Dive 上級者"
		, "Tic tac Vault 上級者"
		, "Kickflip 上級者"
		, "Wall Run 上級者"
		, "Cat Leap 360上級者"
		, "Cat Roll 上級者"
		, "Cat Jump 上級者"
		, "Somersault 360 上級者"
		, "Kick Trick 上級者"
		, "Vertical Run 上級者"
		, "小レッドドランカー"
		, "中レッドドランカー"
		, "大レッドドランカー"
		, "小ブルードランカー"
		, "中ブルードランカー"
		, "大ブルードランカー"
		, "Rich Girl"
		, "ランナー"
		, "短距離ランナー"
		, "追跡ランナー"
 		, "Hasty Girl"
 		, "Busy Girl"
 		, "Rambling Girl"
 		, "Thirsty Girl"
 		, "Sophisticated Girl"
 		, "Material Girl"
 		, "Dirty Girl"
 		, "Kool認定"
 		, "Nice認定"
 		, "Great認定"
 		, "Wonderful認定"
 		, "Excellent認定"
 		, "Super認定"
 		, "Awesome認定"
 		, "Marvelous認定"
 		, "Outrageous認定"
 		, "Incredible認定"
 		, "Crazy!!!認定"
 		, "「Crazy Chase」テストプレイヤー"
 		, "「Crazy Chase」一般プレイヤー"
 		, "「Crazy Chase」嗜好プレイヤー"
 		, "「Crazy Chase」ファン"
 		, "「Crazy Chase」フォロアー"
 		, "「Crazy Chase」ヘビーユーザー"
 		, "バスチェイサー"
 		, "バスハンター" };
	
	/// <summary>
	/// English achievement descriptions, read by getAchievementsDesc with a 1-based index and
	/// aligned by position with ACHIEVEMENT_TEXT, so entry n describes title n; index 1 gives "1
	/// Day passed" alongside "Newbie Chaser".
	/// </summary>
	public static string[] ACHIEVEMENT_DESC_TEXT = new string[] {
		"1 Day passed" , "5 Days passed" , "10 Days passed" , "20 Days passed"
		, "50 Days passed" , "100 Days passed" , "250 Coins collected in a single day"
		, "500 Coins collected in a single day" , "1000 Coins collected in a single day"
		, "1500 Coins collected in a single day" , "2500 Coins collected in a single day"
		, "1st fitness upgrade" , "Maximum health achieved" , "Maximum stamina achieved"
		, "Maximum endurance achieved" , "Maximum recovery achieved" , "1st new move learnt"
		, "All moves learnt" , "1st new costume acquired" , "All costumes acquired" , "25 Lazy vault performed"
		, "25 Reverse vaults performed" , "25 Forward dives performed" , "25 Tic tac vaults performed"
		, "25 Kickflips performed" , "25 Wall run performed" , "25 Cat leap 360 performed" , "25 Cat roll performed"
		, "25 Cat jumps performed" , "25 Somersault 360 performed" , "25 Kick tricks performed" , "25 Vertical run performed"
		, "20 small HP drinks collected" , "30 medium HP drinks collected" , "50 large HP drinks collected"
		, "20 small SP drinks collected" , "30 medium SP drinks collected" , "50 large SP drinks collected"
		, "100 bag of coins collected"
		, "sprinted for 100 meters" , "sprinted for 1000 meters" , "sprinted for 10000 meters"
		, "Jump over 20 taxies" , "Jump over 20 minibus" , "Jump over 20 phone booth" , "Jump over 20 vending machines" 
		, "Jump over 20 post boxes" , "Jump over 20 pile of goods" , "Jump over 20 rubbish bins"
		, "10 kool combos achieved" , "10 nice combos achieved" , "10 great combos achieved"
		, "10 wonderful combos achieved" , "10 excellent combos achieved" , "10 super combos achieved"
		, "10 awesome combos achieved" , "10 marvelous combos achieved" , "10 outrageous combos achieved"
		, "10 incredible combos achieved" , "10 crazy!!! combos achieved"
		, "login 2 days in a row" , "login 3 days in a row" , "login 5 days in a row"
		, "login 10 days in a row" , "login 15 days in a row" , "login 30 days in a row"
 		, "Catch the bus within 30 seconds" , "Catch the bus within 15 seconds"};
	
	/// <summary>
	/// Japanese descriptions aligned by position with ACHIEVEMENT_DESC_TEXT and
	/// ACHIEVEMENT_TEXT_JP.
	/// </summary>
	public static string[] ACHIEVEMENT_DESC_TEXT_JP = new string[] {
		"1日クリア済" , "累計5日クリア済" , "累計10日クリア済", "累計20日クリア済"
		, "累計50日クリア済" , "累計100日クリア済" , "コイン 250枚達成",
		"コイン 500枚達成" , "コイン 1000枚達成", "コイン 1500枚達成"
		, "コイン 2500枚達成" , "Gymで最初の体力の上限を増幅済" , "HPを最大までup済"
		, "SPを最大までup済" , "持久力を最大までup済" , "回復力を最大までup済" ,
		"Gymで最初のパルクール技を学習済"
		, "Gymで全てのパルクール技を学習済" , "Costumeで衣装を初回取得" ,
		"Costumeで衣装を全て取得" , "Lazy vault 25回達成"
		, "Reverse vault 25回達成" , "Forward dive 25回達成" , "Tic tac vault 25回達成" ,
		"Kickflip 25回達成"
		, "Wall run 25回達成" , "Cat leap 360 25回達成" , "Cat roll 25回達成" ,
		"Cat jump 25回達成"
 		, "Somersault 360 25回達成" , "Kick trick 25回達成" , "Vertical run 25回達成" ,
 		"レッドドリンク(小) 20個達成"
 		, "レッドドリンク(中) 30個達成" , "レッドドリンク(大) 50個達成" , "ブルードリンク(小) 20個達成"
 		, "ブルードリンク(中) 30個達成" , "ブルードリンク(大) 50個達成" , "コイン袋 100袋達成" ,
 		"全力疾走 100M達成"
 		, "全力疾走 1000M達成" , "全力疾走 10000M達成" , "タクシー 飛越20回達成" , "小型バス 飛越20回達成"
 		, "公衆電話 飛越20回達成" , "自販機 飛越20回達成" , "郵便ポスト 飛越20回達成" ,
 		"商品棚 飛越20回達成"
 		, "ゴミ箱 飛越20回達成" , "kool 10回達成" , "Nice 10回達成" , "Great 10回達成"
 		, "Wonderful 10回達成" , "Excellent 10回達成" , "Super 10回達成" , "Awesome 10回達成"
 		, "Marvelous 10回達成" , "Outrageous 10回達成" , "Incredible 10回達成" ,
 		"Crazy!!! 10回達成"
 		, "連続ログイン2日目" , "連続ログイン3日目" , "連続ログイン5日目" ,
 		"連続ログイン10日目"
 		, "連続ログイン15日目" , "連続ログイン30日目" , "30秒以内にバスを捕まえて下さい" ,
 		"15秒以内にバスを捕まえて下さい" };
	
	/// <summary>
	/// Short upgrade labels indexed 0 to 3 in the order health, endurance, stamina, recovery; the
	/// English recovery label contains \n so it wraps onto two lines, and getUpgrade(3) returns
	/// "Recovery\nSpeed" in English.
	/// </summary>
	public static string[] PLAYER_UPGRADE_TEXT_EN = new string[] {
		"Health" , "Endurance" , "Stamina" , "Recovery\nSpeed" };
	public static string[] PLAYER_UPGRADE_TEXT_JP = new string[] { "HP" ,
		"持久力" , "SP" , "回復力" };
	
	/// <summary>
	/// Longer single-line variants of the same four labels in the same order, read by getUpgrade2;
	/// the Japanese ones add the value name in parentheses.
	/// </summary>
	public static string[] PLAYER_UPGRADE_TEXT2_EN = new string[] {
		"Health" , "Endurance" , "Stamina" , "Recovery Speed" };
	public static string[] PLAYER_UPGRADE_TEXT2_JP = new string[] {
		"HP ( 健康値 )" , "持久力" , "SP ( スタミナ値 )" , "回復力" };
	
	/// <summary>
	/// Returned by getAppiraterMessage; neither variant contains a format placeholder.
	/// </summary>
	public static string APPIRATER_MESSAGE_EN = "If you enjoy using Crazy Chase, would you mind taking a moment to rate it? It won't take more than a minute. Thanks for your support!";
	public static string APPIRATER_MESSAGE_JP = "楽しんでいただけたならば簡単なご意見をお願いします。Crazy Chaseを評価しますか？";
	/// <summary>
	/// The English text has a {0} placeholder for the note count, filled by string.Format; the
	/// Japanese text has none, so formatting it with a count leaves it unchanged.
	/// </summary>
	public static string PURCHASE_EN = "Your Transaction is finished! {0} notes are added to your account.";
	public static string PURCHASE_JP = "処理を完了しました。チップがアカウントに追加されます。";
	/// <summary>
	/// For this label and the three pairs after it, the Japanese field holds the same English text,
	/// so these strings read the same in either language.
	/// </summary>
	public static string COIN_COLLECTED_EN = "Coins collected";
	public static string COIN_COLLECTED_JP = "Coins collected";
	public static string END_DAY_BONUS_EN = "Day end bonus";
	public static string END_DAY_BONUS_JP = "Day end bonus";
	public static string ACHIEVEMENT_AWARDED_EN = "Achievements awarded";
	public static string ACHIEVEMENT_AWARDED_JP = "Achievements awarded";
	public static string CONTINUE_FOR_EN = "Continue for";
	public static string CONTINUE_FOR_JP = "Continue for";
	/// <summary>
	/// The English coin and note messages contain \n to force a line break; their Japanese versions
	/// are single lines.
	/// </summary>
	public static string NOT_ENOUGH_COINS_EN = "Not enough coins! \nTry purchasing with notes.";
	public static string NOT_ENOUGH_COINS_JP = "コインが足りません！チップを使って購入を試みて下さい。";
	public static string NOT_ENOUGH_NOTES_EN = "Not enough notes! \nBuy some at the bank?";
	public static string NOT_ENOUGH_NOTES_JP = "チップが足りません！決済を使って購入しますか？";
	public static string NOT_ENOUGH_NOTES_NOBANK_EN = "Not enough notes!";
	public static string NOT_ENOUGH_NOTES_NOBANK_JP = "チップが足りません！";
	
	/// <summary>
	/// Costume names indexed from 0 by getCostume, six entries in each language, so valid indexes
	/// are 0 to 5.
	/// </summary>
	public static string[] COSTUME_NAME_EN = new string[] {
		"School uniform","Winter chic","Office lady","Sleepwear","Sporty girl","Costume 06" };
	public static string[] COSTUME_NAME_JP = new string[] { "制服", "冬服",
		"OL", "パジャマ", "ユニフォーム", "Costume 06" };
	
	/// <summary>
	/// Move names indexed from 0 by getAnim; the Japanese list repeats the English names, so the
	/// text is the same in both languages.
	/// </summary>
	public static string[] ANIM_NAME_EN = new string[] {
		"Reverse","Dive Roll","Kick Flip","Wall Run",
		"Cat Roll","Cat Jump","Kick Trick","Vertical Run" };
	public static string[] ANIM_NAME_JP = new string[] {
		"Reverse","Dive Roll","Kick Flip","Wall Run",
		"Cat Roll","Cat Jump","Kick Trick","Vertical Run" };
	
	/// <summary>
	/// Tutorial pages indexed from 0 by getTutorial and matched by position with TUTORIAL_TEXT_JP;
	/// both lists hold nine pages, so valid indexes are 0 to 8.
	/// </summary>
	public static string[] TUTORIAL_TEXT = new string[] {
		"Don't you hate it when you see the bus you need to catch takes off in front of you? You don't want to be late this time, so you are going to catch that bus!"
		, "Tilt your device in order to avoid the obstacles and the predestrians on the street."
		, "You can press and hold the sprint button for added speed until your stamina runs out. Collect blue drinks or wait for your stamina to recover over time so that you can sprint again."
		, "When you get close enough to the obstacles, you can either tap or swipe your finger at directions indicated on screen and you will be jumping over them with fancy parkour moves!"
		, "Clear more obstacles in a row without hitting anything inbetween, earns you more combo bonus of coins."
		, "Pick up red drinks for health and blue drinks for stamina replenishment. They are often found on top of the obstacles. "
		, "The 2 types of currencies you can use are coins and notes. Game coins can be earn in many ways, but game notes can only be earn by completing certain achievements."
		, "With gym training, you can increase your health, stamina, enduance and recovery, as well as learning new moves, allowing you to clear the obstacles in more style."
		, "For an added touch of style, purchase your favoruite outfit for the chase." };
	
	public static string[] TUTORIAL_TEXT_JP = new string[] {
		"せっかくバスの目の前まで来たのに、間に合わなかった時・・・ショック大きいですよね！？チコクしたらヤバいのでバスを追っかけて乗り込もう！"
		, "スマホを左右に動かして障害物や歩行者をよけてね！"
		, "ダッシュボタンを押している間、スタミナを使い切るまでダッシュするよ！もう一度ダッシュするには、自然回復を待つか、ブルードリンクを取って回復しよう！"
		, "障害物が近づいたら画面の指示通りにタップ、またはスワイプしよう！華麗なジャンプ技で障害物を飛び越せるよ！"
		, "障害物に当たらずに連続でジャンプ技を決めれば決めるほど、コインボーナスがアップするよ！"
		, "HPやスタミナが切れないよう、レッドドリンクとブルードリンクを拾おう！障害物の上にあるから見逃さないでね！"
		, "コインとチップを集めれば色々なものが買えるよ！チップを手に入れるには、\nACHIEVEMENTを達成しよう！"
		, "「GymBooking」でHP、スタミナ、持久力、回復力増強ができる他、新しい技を覚えてより多くのジャンプ技が使えるようになるよ！"
		, "好みのコスチュームを購入して、バスチェイスに挑んでみよう！" };
	
	public static void init ()
	{
	}
	
	/// <summary>
	/// Maps the system language to one of two codes: "ja" when the enum name is Japanese or equals
	/// the text "jp", otherwise "en". For example SystemLanguage.French gives "en", so every
	/// language other than Japanese gets English text.
	/// </summary>
	public static string getLang (){
		// ToString gives the enum member's name, such as "Japanese" or "English", not an ISO code,
		// which is why the test below compares against SystemLanguage.Japanese.ToString().
		string myLanguage = Application.systemLanguage.ToString ();
		
		if (myLanguage.CompareTo ("jp") == 0 || myLanguage == SystemLanguage.Japanese.ToString ()) {
			myLanguage = "ja";
		} else {
			myLanguage = "en";
		}
		
		return myLanguage;
	}
	
	public static string getAppiraterMessage ()
	{
		
		if (getLang () == "ja") {
			return APPIRATER_MESSAGE_JP;
			
		} else {
			return APPIRATER_MESSAGE_EN;
		}
	}
	
	/// <summary>
	/// Converts the 1-based tip number to an array index by subtracting one: getTips(3) reads
	/// element 2, and getTips(0) throws IndexOutOfRangeException.
	/// </summary>
	public static string getTips (int index)
	{
		
		if (getLang () == "ja") {
			return TIP_TEXT_JP [index - 1];
			
		} else {
			return TIP_TEXT [index - 1];
		}
	}
	
	/// <summary>
	/// Same 1-based rule as getTips; the title for index n pairs with getAchievementsDesc(n).
	/// </summary>
	public static  string getAchievements (int index)
	{
		if (getLang () == "ja") {
			return ACHIEVEMENT_TEXT_JP [index - 1];
			
		} else {
			return ACHIEVEMENT_TEXT [index - 1];
		}
	}
	
	public static string getAchievementsDesc (int index)
	{
		
		if (getLang () == "ja") {
			return ACHIEVEMENT_DESC_TEXT_JP [index - 1];
			
		} else {
			return ACHIEVEMENT_DESC_TEXT [index - 1];
		}
	}
	
	/// <summary>
	/// 0-based, unlike the tip and achievement getters: getCostume(0) returns the first costume
	/// name.
	/// </summary>
	public static string getCostume (int index)
	{
		
		if (getLang () == "ja") {
			return COSTUME_NAME_JP [index];
			
		} else {
			return COSTUME_NAME_EN [index];
		}
		
	}
	
	/// <summary>
	/// 0-based index into the short labels, which may contain line breaks.
	/// </summary>
	public static string getUpgrade (int index)
	{
		
		if (getLang () == "ja") {
			return PLAYER_UPGRADE_TEXT_JP [index];
			
		} else {
			return PLAYER_UPGRADE_TEXT_EN [index];
		}
	}
	
	/// <summary>
	/// Returns the same item as getUpgrade(index), using the longer single-line wording.
	/// </summary>
	public static string getUpgrade2 (int index)
	{
		
		if (getLang () == "ja") {
			return PLAYER_UPGRADE_TEXT2_JP [index];
			
		} else {
			return PLAYER_UPGRADE_TEXT2_EN [index];
		}
	}
	/// <summary>
	/// 0-based; the result is identical in both languages because the two move-name arrays hold the
	/// same text.
	/// </summary>
	public static string getAnim (int index)
	{
		
		if (getLang () == "ja") {
			return ANIM_NAME_JP [index];
			
		} else {
			return ANIM_NAME_EN [index];
		}
	}
	
	/// <summary>
	/// Returns the raw template; any string.Format with the note count is left to the caller.
	/// </summary>
	public static string getPurchase ()
	{
		if (getLang () == "ja") {
			return PURCHASE_JP;
			
		} else {
			return PURCHASE_EN;
		}
	}
	
	public static string getCoinsCollected ()
	{
		if (getLang () == "ja") {
			return COIN_COLLECTED_JP;
			
		} else {
			return COIN_COLLECTED_EN;
		}
	}
	
	public static string getEndDayBonus ()
	{
		if (getLang () == "ja") {
			return END_DAY_BONUS_JP;
			
		} else {
			return END_DAY_BONUS_EN;
		}
	}
	
	public static string getAchievementAwarded ()
	{
		if (getLang () == "ja") {
			return ACHIEVEMENT_AWARDED_JP;
			
		} else {
			return ACHIEVEMENT_AWARDED_EN;
		}
	}
	
	public static string getContinueFor ()
	{
		if (getLang () == "ja") {
			return CONTINUE_FOR_JP;
			
		} else {
			return CONTINUE_FOR_EN;
		}
	}
	
	public static string getNotEnoughCoins ()
	{
		if (getLang () == "ja") {
			return NOT_ENOUGH_COINS_JP;
			
		} else {
			return NOT_ENOUGH_COINS_EN;
		}
	}
	
	public static string getNotEnoughNotes ()
	{
		if (getLang () == "ja") {
			return NOT_ENOUGH_NOTES_JP;
			
		} else {
			return NOT_ENOUGH_NOTES_EN;
		}
	}
	
	public static string getNotEnoughNotesNoBank ()
	{
		if (getLang () == "ja") {
			return NOT_ENOUGH_NOTES_NOBANK_JP;
			
		} else {
			return NOT_ENOUGH_NOTES_NOBANK_EN;
		}
	}
	
	/// <summary>
	/// 0-based page index, valid from 0 to 8 with the current lists.
	/// </summary>
	public static string getTutorial (int index)
	{
		if (getLang () == "ja") {
			return TUTORIAL_TEXT_JP [index];
			
		} else {
			return TUTORIAL_TEXT [index];
		}
	}
}
