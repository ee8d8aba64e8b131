/*
 * Runs one word puzzle. It takes the current word from a WordDatabase by a per-level index kept in
 * ObscuredPrefs, shows that entry's text, builds an answer slot for each character, and builds 16
 * letter tiles holding the word's letters plus random filler. Start seeds Unity's random generator
 * from the word index so the tiles come out in the same order on every visit, loads saved hint
 * state from a per-level file, builds tiles and slots, then re-applies that state. Clicks move
 * letters between tiles and slots, and after each change the slots are joined and compared with
 * the word. Paid hints reveal, delete or solve and save their effects; a correct answer awards
 * coins and score, advances the index and may unlock a later difficulty.
 */
using UnityEngine;
using UnityEngine.UI;

using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;


public class Game_Handler : MonoBehaviour {

    /// <summary>
    /// Found by name in Start; its textAsset array supplies both the word (from each asset's name)
    /// and the description (from its text).
    /// </summary>
    private WordDatabase wordDB;
    /// <summary>
    /// Upper-case answer with its number prefix removed; every per-position array below is indexed
    /// by character position in this string, spaces and punctuation included.
    /// </summary>
    private string word;
    

    /// <summary>
    /// The 16 tile letters; index i here is also the index into hurufButton and indexHurufDelete.
    /// </summary>
    private string[] hurufLetter = new string[16];
    private string[] alphabet = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
    /// <summary>
    /// Tile objects, created in SepareWord; hints and the slot-click handler find tiles by matching
    /// their text, not by any stored link to a slot.
    /// </summary>
    private GameObject[] hurufButton;
    /// <summary>
    /// One entry per character of word; entries stay null for spaces, dots, hyphens and
    /// apostrophes, whose marker objects, if any, are created without being stored.
    /// </summary>
    private GameObject[] jawabanButton;
    /// <summary>
    /// Character position handed from SepareWord's loop to CombineLetters.
    /// </summary>
    private int indexHuruf = 0;
    public GameObject hurufButtonPrefab;
    public GameObject jawabanButtonPrefab;


    public Text levelText;

    private Vector2 position = new Vector2(0f, 0f);

    private GameObject parentJawabanButton;
    public GameObject parentJawabanAtas;
    public GameObject parentJawabanTengah;
    public GameObject parentJawabanBawah;

    public GameObject parentHurufAtas;
    public GameObject parentHurufBawah; 


    private string jawabanPlayer = string.Empty;
    /// <summary>
    /// Tiles not yet taken by the delete hint; starts at 16, drops by 3 per use and is saved.
    /// </summary>
    private int remainingLetter = 16;
    public Sprite[] winTittleObjs;
    public Image winTittle;

    /// <summary>
    /// Only the first dot is counted by CountNonLetters; positionDot records where it is.
    /// </summary>
    private bool dotFound = false;
    private int positionDot = 0;
    /// <summary>
    /// Count of filled answer positions, non-letter positions included, so it equals word.Length
    /// once every slot is full; ChecksWinOrLose and HintRevealLetter rely on that.
    /// </summary>
    private int lettersPressed = 0;
    private string[] jawabanPlayerArray;
    /// <summary>
    /// Set once the answer matches; tile and slot clicks are then ignored and ChecksWinOrLose
    /// cannot reward twice.
    /// </summary>
    private bool win = false;


    public GameObject rightAnswerPanel;
    public Text wordRight;
    private int testPersist = 0;
    /// <summary>
    /// Length 30, indexed by word position: 1 marks a slot that already shows its correct letter,
    /// from a reveal hint or from trimming a long word. Saved with the level file.
    /// </summary>
    private int[] indexJawabanReveal;
    /// <summary>
    /// Length 16, indexed like hurufButton: 1 marks a tile taken out by a hint, which the
    /// slot-click handler and DeleteLetter then skip.
    /// </summary>
    private int[] indexHurufDelete;

    private int hintDelete = 0;
    private int hintReveal = 0;

    public Text coinAddText;
    public Text scoreAddText;
    public Text coinAddBigText;

    public Sprite bgJawabanKosong;
    public Sprite bgJawabanIsi;

    /// <summary>
    /// Count of word characters other than space, hyphen and apostrophe, so a dot counts; filled in
    /// by SepareWord.
    /// </summary>
    private int hurufTanpaSpasi = 0;
    /// <summary>
    /// How many counted letters exceed the 16 tiles, e.g. 19 gives 3.
    /// </summary>
    private int sisaHurufLebih = 0;
    /// <summary>
    /// Subset of indexJawabanReveal: 1 marks positions revealed only so that a long word fits on
    /// the tiles; SepareWord leaves these letters off the tiles.
    /// </summary>
    private int[] indexSisaJawabanReveal;

    /// <summary>
    /// Appended to every per-level prefs key and to the save file name.
    /// </summary>
    public static int currentLevel;
    public static int jumlahLogo = 0;
    /// <summary>
    /// Wrong full answers during this visit; it sets the score tier when the word is solved.
    /// </summary>
    private int counterSalah = 0;

    private int scoreEarn = 0;

    public GameObject btnVideoPlay;

    // Use this for initialization
    void Awake() {
        // Read in Awake so the level is known before Start builds keys from it.
        currentLevel = ObscuredPrefs.GetInt("CurrentLevel");
    }

    // Use this for initialization
    void Start() {
        counterSalah = 0;

        // Example: word index 4 gives seed 5; every random draw in SepareWord follows from this
        // seed.
        UnityEngine.Random.seed = ObscuredPrefs.GetInt("LevelWord" + currentLevel) + 1;

        //load wordDatabase
        wordDB = GameObject.Find("WordDatabase").GetComponent<WordDatabase>();

        // Sets word, which the array sizes below depend on.
        setImageAndWord();

        hurufButton = new GameObject[hurufLetter.Length];
        indexHurufDelete = new int[hurufLetter.Length];
        jawabanButton = new GameObject[word.Length];
        // Word positions go into fixed arrays of 30, so a word can have at most 30 characters.
        indexJawabanReveal = new int[30];
        indexSisaJawabanReveal = new int[30];

        // Load runs before SepareWord so that a saved indexSisaJawabanReveal decides which letters
        // stay off the tiles; a valid file replaces these freshly made arrays.
        Load();
        SepareWord();
        // CountNonLetters and, later, CekRevealJawaban both add to lettersPressed, so together
        // they give the number of positions already filled at start.
        CountNonLetters();
        AnswerFields();

        // These need the tiles and slots to exist, so they come after SepareWord and AnswerFields.
        CekDeleteHuruf();
        CekRevealJawaban();


        ShowNotifRate();

    }

    // Update is called once per frame
    void Update() {
        // Polls for a released mouse button each frame.
        ClickDetections();

        ///test
        if (Input.GetKeyDown(KeyCode.Space)) {
            // Pressing Space erases every ObscuredPrefs key, coins and progress included, then
            // writes an empty hint file for this level; tiles and slots already on screen stay as
            // they are.
            ObscuredPrefs.DeleteAll();
            Reset();
            Save();
        }
    }

    /// <summary>
    /// With index n stored under LevelWord plus the level, asset n is used and the prefix n+1
    /// followed by an underscore is stripped, so an asset named 3_text at index 2 gives TEXT. A
    /// missing key is created as 0.
    /// </summary>
    void setImageAndWord() {
        if (ObscuredPrefs.HasKey("LevelWord" + currentLevel)) {
            //mengurutkan soal
            word = wordDB.textAsset[ObscuredPrefs.GetInt("LevelWord" + currentLevel)].name.ToUpper();
            word = word.Replace((ObscuredPrefs.GetInt("LevelWord" + currentLevel) + 1).ToString() + "_", string.Empty);
        }
        else {
            ObscuredPrefs.SetInt("LevelWord" + currentLevel, 0);
            word = wordDB.textAsset[0].name.ToUpper();
            word = word.Replace((ObscuredPrefs.GetInt("LevelWord" + currentLevel) + 1).ToString() + "_", string.Empty);
        }

        // The number shown is the index plus one.
        levelText.text = "LOGO " + (ObscuredPrefs.GetInt("LevelWord" + currentLevel) + 1);

        Text deskripsiLevel = GameObject.Find("Soal").GetComponent<Text>();
        // The description for the Soal object comes from the same asset's contents.
        deskripsiLevel.text = wordDB.textAsset[ObscuredPrefs.GetInt("LevelWord" + currentLevel)].text;
    }

    void SepareWord() {
        for (int i = 0; i < word.Length; i++) {
            if (word[i].ToString() != " ") {
                if (word[i].ToString() != "-") {
                    if (word[i].ToString() != "'") {
                        hurufTanpaSpasi++;
                    }
                }
            }
        }

        // Extra letters are picked only once per level, flagged by RandomHurufGenerate; later
        // visits reuse indexSisaJawabanReveal from the file, and Save runs at once so the flag and
        // the picks are stored together. Example: 19 counted letters mark 3 random positions as
        // revealed.
        if (hurufTanpaSpasi > 16 && ObscuredPrefs.GetInt("RandomHurufGenerate" + currentLevel) != 1) {
            sisaHurufLebih = hurufTanpaSpasi - 16;

            for (int i = 0; i < sisaHurufLebih; i++) {
                RandomRevealWordSisa();
            }

            ObscuredPrefs.SetInt("RandomHurufGenerate" + currentLevel, 1);
            Save();
        }
        // Seeded again, so the tiles are drawn alike whether or not the extra letters were just
        // picked, and the saved indexHurufDelete still lines up with them on a later load.
        UnityEngine.Random.seed = ObscuredPrefs.GetInt("LevelWord" + currentLevel) + 1;


        for (int i = 0; i < word.Length; i++) {
            indexHuruf = i;
            // Positions revealed to trim a long word stay off the tiles; each other counted
            // character, dots included, claims a random free tile slot.
            if (indexSisaJawabanReveal[i] != 1) {
                if (word[i].ToString() != " ") {
                    if (word[i].ToString() != "-") {
                        if (word[i].ToString() != "'") {
                            CombineLetters();
                        }
                    }
                }
            }
        }

        // Dots and empty slots are turned into random letters, so all 16 tiles show a letter from
        // A to Z.
        ArraySpaceFilling();
        InstantiateButtonLetter();
    }

    /// <summary>
    /// Draws random slots until it finds a null one, so each call needs a free slot among the 16;
    /// because every draw comes from the seeded generator, the same word yields the same tile
    /// order.
    /// </summary>
    void CombineLetters() {
        int rnd = UnityEngine.Random.Range(0, hurufLetter.Length);
        if (hurufLetter[rnd] == null) {
            hurufLetter[rnd] = word[indexHuruf].ToString();
        }
        else {
            CombineLetters();
        }
    }

    void ArraySpaceFilling() {
        for (int i = 0; i < hurufLetter.Length; i++) {
            //if space in array is still null
            if (hurufLetter[i] == null || hurufLetter[i] == " " || hurufLetter[i] == "." || hurufLetter[i] == "-" || hurufLetter[i] == "'") {
                int rnd = UnityEngine.Random.Range(0, alphabet.Length);
                hurufLetter[i] = alphabet[rnd];
            }
        }
    }

    /// <summary>
    /// Tiles 0 to 7 go in the upper row and 8 to 15 in the lower one; the _buttonLeter suffix in
    /// the name is what ClickDetections matches.
    /// </summary>
    void InstantiateButtonLetter() {
        for (int i = 0; i < hurufButton.Length; i++) {
            //instatiate prefab
            hurufButton[i] = Instantiate(hurufButtonPrefab);

            RectTransform rectHuruf = hurufButton[i].GetComponent<RectTransform>();

            if (i >= 0 && i < 8) {
                rectHuruf.SetParent(parentHurufAtas.transform);
            }
            else if (i >= 8 && i < 16) {
                rectHuruf.SetParent(parentHurufBawah.transform);
            }

            // SetParent keeps world scale by default, so the scale is set back to 1 under the
            // layout parent.
            rectHuruf.localScale = new Vector3(1, 1, 1);

            hurufButton[i].name = hurufLetter[i] + "_buttonLeter";
            hurufButton[i].GetComponentInChildren<Text>().text = hurufLetter[i];
        }
    }

    /// <summary>
    /// Starts lettersPressed at the number of positions that need no tile: the first dot and each
    /// space, hyphen and apostrophe. Example: ROCK N' ROLL has two spaces and one apostrophe, so it
    /// starts at 3 of 12.
    /// </summary>
    void CountNonLetters() {
        for (int i = 0; i < word.Length; i++) {
            if (word[i].ToString() == "." && !dotFound) {
                positionDot = i;
                dotFound = true;
                lettersPressed = lettersPressed + 1;
            }

            if (word[i].ToString() == " ")
                lettersPressed = lettersPressed + 1;

            if (word[i].ToString() == "-")
                lettersPressed = lettersPressed + 1;

            if (word[i].ToString() == "'")
                lettersPressed = lettersPressed + 1;

        }
    }

    /// <summary>
    /// Creates slots on up to three rows. With three or fewer words each space moves to the next
    /// row, so word k sits on row k and the space gets no object. With four or more, rows break by
    /// length: AB CD EF GH IJ puts AB on the top row, CD EF in the middle (i past 2, up to 8) and
    /// GH IJ at the bottom.
    /// </summary>
    void AnswerFields() {
        int position = 0;
        int wordPosition = 0;

        string[] stringWord;

        stringWord = word.Split(' ');

        for (int i = 0; i < word.Length; i++) {
            //for 5 word
            if (stringWord.Length > 3) {
                if (i > stringWord[0].Length && wordPosition == 0) {
                    wordPosition = 1;
                }
                else if (i > stringWord[0].Length + stringWord[1].Length + stringWord[2].Length + 2 && wordPosition == 1) {
                    wordPosition = 2;
                }
            }
            else if (word[i].ToString() == " ") {
                wordPosition++;
            }

            if (wordPosition == 0) {
                parentJawabanButton = parentJawabanAtas;
            }
            else if (wordPosition == 1) {
                // The middle and bottom rows are switched on only when a character lands on them.
                parentJawabanTengah.SetActive(true);
                parentJawabanButton = parentJawabanTengah;
            }
            else if (wordPosition == 2) {
                parentJawabanBawah.SetActive(true);
                parentJawabanButton = parentJawabanBawah;
            }


            // Only letter positions are stored in jawabanButton and named with _fieldAnswer for
            // click handling; dots get no object at all.
            if (word[i].ToString() != " " && word[i].ToString() != "." && word[i].ToString() != "-" && word[i].ToString() != "'") {
                jawabanButton[i] = Instantiate(jawabanButtonPrefab);
                RectTransform rectJawaban = jawabanButton[i].GetComponent<RectTransform>();

                rectJawaban.SetParent(parentJawabanButton.transform);
                rectJawaban.localScale = new Vector3(1, 1, 1);
                //assign button name
                jawabanButton[i].name = word[i] + "_fieldAnswer";

            }
            else if (word[i].ToString() == "-") {
                GameObject tandaStrip = Instantiate(jawabanButtonPrefab);

                // Hyphen, apostrophe and space markers reuse the slot prefab with a clear
                // background and black text; their names lack _fieldAnswer, so clicks on them are
                // ignored.
                tandaStrip.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                tandaStrip.GetComponentInChildren<Text>().text = "-";
                tandaStrip.GetComponentInChildren<Text>().color = new Color(0f, 0f, 0f, 1f);

                RectTransform rectStrip = tandaStrip.GetComponent<RectTransform>();

                rectStrip.SetParent(parentJawabanButton.transform);
                rectStrip.localScale = new Vector3(1, 1, 1);
                tandaStrip.name = "Strip";
            }
            else if (word[i].ToString() == "'") {
                GameObject tandaPetik = Instantiate(jawabanButtonPrefab);

                tandaPetik.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                tandaPetik.GetComponentInChildren<Text>().text = "'";
                tandaPetik.GetComponentInChildren<Text>().color = new Color(0f, 0f, 0f, 1f);

                RectTransform rectPetik = tandaPetik.GetComponent<RectTransform>();

                rectPetik.SetParent(parentJawabanButton.transform);
                rectPetik.localScale = new Vector3(1, 1, 1);
                tandaPetik.name = "Petik";
            }
            else if (word[i].ToString() == " " && stringWord.Length > 3) {
                GameObject tandaSpasi = Instantiate(jawabanButtonPrefab);

                tandaSpasi.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                tandaSpasi.GetComponentInChildren<Text>().text = " ";
                tandaSpasi.GetComponentInChildren<Text>().color = new Color(0f, 0f, 0f, 1f);

                RectTransform rectSpasi = tandaSpasi.GetComponent<RectTransform>();

                rectSpasi.SetParent(parentJawabanButton.transform);
                rectSpasi.localScale = new Vector3(1, 1, 1);
                tandaSpasi.name = "Spasi";
            }
        }
    }

    void ClickDetections() {
        if (Input.GetMouseButtonUp(0)) {
            // A 2D raycast with a zero direction returns the collider under the pointer; 10 is the
            // distance from the camera that ScreenToWorldPoint projects to.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f)), Vector2.zero);
            bool hurufClick = false;

            //if the mouseclick hit the collider
            if (hit.collider != null) {

                GameObject clickedObject = hit.collider.gameObject;

                //check if user click letter button
                if (clickedObject.name.Contains("buttonLeter")) {
                    if (!win) {
                        // A tile click fills the leftmost empty letter slot, and hurufClick stops
                        // after one. The slot's collider is turned on so it can be clicked to give
                        // the letter back, and the tile stays disabled until then. With no empty
                        // slot nothing moves, but the answer is still checked.
                        for (int i = 0; i < word.Length; i++) {

                            //check if empty field available and hurufclick not true
                            if (!hurufClick) {

                                //check if it's not "."
                                if (word[i].ToString() != "." && word[i].ToString() != " " && word[i].ToString() != "-" && word[i].ToString() != "'" && jawabanButton[i].GetComponentInChildren<Text>().text == string.Empty) {

                                    jawabanButton[i].GetComponentInChildren<Text>().text = clickedObject.GetComponentInChildren<Text>().text;
                                    jawabanButton[i].GetComponent<Collider2D>().enabled = true;
                                    jawabanButton[i].GetComponent<Image>().sprite = bgJawabanIsi;

                                    //add zoom animation 
                                    jawabanButton[i].GetComponent<Animator>().SetTrigger("Zoom");

                                    //disable raycast collider
                                    clickedObject.GetComponent<Collider2D>().enabled = false;
                                    clickedObject.GetComponent<Button>().interactable = false;
                                    //exit the for loop
                                    hurufClick = true;
                                    //count the amount of letter pressed
                                    lettersPressed = lettersPressed + 1;
                                }
                            }
                        }
                        //cek the answer
                        ChecksWinOrLose();
                    }
                }

                //check if the user click the answer button
                else if (clickedObject.name.Contains("fieldAnswer")) {
                    // Slots filled by a reveal hint have their colliders off, so only letters the
                    // player placed can be taken back here.
                    if (!win) {
                        // Clicking a filled slot frees the first disabled tile that shows the same
                        // letter and that no hint removed or used (indexHurufDelete). The tile's
                        // link to the slot is only by letter text; the slot's text is cleared on
                        // the first match, so one tile is freed.
                        for (int i = 0; i < hurufButton.Length; i++) {

                            //check if the letter button is deactivated
                            if (!hurufButton[i].GetComponent<Collider2D>().enabled && indexHurufDelete[i] != 1) {

                                //check if the letter button is the same with the one clicked in jawabanButton
                                if (hurufButton[i].GetComponentInChildren<Text>().text == clickedObject.transform.GetComponentInChildren<Text>().text) {
                                    clickedObject.transform.GetComponentInChildren<Text>().text = string.Empty;
                                    clickedObject.GetComponent<Image>().sprite = bgJawabanKosong;

                                    //sound delete letter
                                    clickedObject.GetComponent<AudioSource>().Play();

                                    hurufButton[i].GetComponent<Collider2D>().enabled = true;
                                    hurufButton[i].GetComponent<Button>().interactable = true;
                                    // Kept in step with the slot just emptied.
                                    lettersPressed = lettersPressed - 1;
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the player's answer by position, taking spaces and punctuation from word and
    /// letters from the slots. A match rewards and advances progress; otherwise a wrong answer is
    /// counted once every position is filled.
    /// </summary>
    void ChecksWinOrLose() {
        bool addCounterSalah = false;
        if (!win) {
            jawabanPlayerArray = new string[jawabanButton.Length];
            for (int i = 0; i < word.Length; i++) {
                if (word[i].ToString() == " ") {
                    jawabanPlayerArray[i] = " ";
                }
                else if (word[i].ToString() == ".") {
                    jawabanPlayerArray[i] = ".";
                }
                else if (word[i].ToString() == "-") {
                    jawabanPlayerArray[i] = "-";
                }
                else if (word[i].ToString() == "'") {
                    jawabanPlayerArray[i] = "'";
                }
                else {
                    jawabanPlayerArray[i] = jawabanButton[i].GetComponentInChildren<Text>().text;
                }
            }

            for (int i = 0; i < word.Length; i++) {
                if (!win) {
                    // Empty slots join as nothing and make the string shorter, so it equals word
                    // only when every slot holds its own letter.
                    jawabanPlayer = string.Join(string.Empty, jawabanPlayerArray);

                    //check if player's answer is same with the soal
                    if (jawabanPlayer == word) {
                        win = true;

                        //get score
                        if (counterSalah >= 5) {
                            scoreEarn = 60;
                        }
                        else if (counterSalah >= 2) {
                            scoreEarn = 80;
                        }
                        else
                            scoreEarn = 100;

                        // The panel appears after half a second, and AddCoinScoreWin reads
                        // scoreEarn then.
                        Invoke("ShowRightPanel", 0.5f);

                        //unlock level (increment completition based on the level)
                        ObscuredPrefs.SetInt("CompletedLogo" + currentLevel, ObscuredPrefs.GetInt("CompletedLogo" + currentLevel) + 1);

                        // The hint file is named by level, not by word, so it is cleared here
                        // before the next word of this level loads it.
                        Reset();
                        Save();

                        // Dropping the flag lets the next long word of this level pick its own
                        // extra letters.
                        if (hurufTanpaSpasi > 16) {
                            ObscuredPrefs.DeleteKey("RandomHurufGenerate" + currentLevel);
                        }

                        CekUnlockLevel();

                        //unlock achievement
                        GameObject.Find("GameServices").GetComponent<GameServices>().CheckAchievement();

                        //show interstitial
                        int rndInterestitial = UnityEngine.Random.Range(0, 4);
                        if (rndInterestitial == 2)
                            GameObject.Find("AdHandler").GetComponent<AdHandler>().ShowInterstisial();


                        //soal selanjutnya
                        wordRight.text = word;
                        // The index moves on, and setImageAndWord reads the next asset on the next
                        // Start.
                        if (ObscuredPrefs.GetInt("LevelWord" + currentLevel) < wordDB.textAsset.Length) {
                            ObscuredPrefs.SetInt("LevelWord" + currentLevel, ObscuredPrefs.GetInt("LevelWord" + currentLevel) + 1);
                        }
                    }
                }
            }
        }

        //show notif salah jika semuanya sudah diisi
        if ((jawabanButton[word.Length - 1] == null || jawabanButton[word.Length - 1].GetComponentInChildren<Text>().text != string.Empty) && !win && lettersPressed == word.Length && !addCounterSalah) {
            GetComponent<PlayUI>().WrongAnswer();
            addCounterSalah = true;
            counterSalah++;
            int rndInterestitial = UnityEngine.Random.Range(0, 4);
        }
    }

    /// <summary>
    /// Called by Invoke after a win: picks a random title sprite, shows the panel and adds 10 coins
    /// plus the score tier.
    /// </summary>
    public void ShowRightPanel() {
        PlayUI playUi = GetComponent<PlayUI>();
        playUi.HideMenuBar();
        winTittle.sprite = winTittleObjs[UnityEngine.Random.Range(0, winTittleObjs.Length)];
        rightAnswerPanel.SetActive(true);
        playUi.SoundRightAnswer();

        AddCoinScoreWin(10, scoreEarn);
    }

    /// <summary>
    /// Costs 60 coins and needs an empty position. Draws random positions until one is an empty
    /// letter slot, writes its correct letter there, locks it and records it in indexJawabanReveal.
    /// A free tile with that letter is then removed; if none is free, another slot holding the same
    /// letter is emptied instead, and its tile now stands for the revealed one.
    /// </summary>
    public void HintRevealLetter() {
        if (lettersPressed < word.Length) {
            if (ObscuredPrefs.GetInt("Coin") >= 60) {
                int indexTerpilih = UnityEngine.Random.Range(0, jawabanButton.Length);
                if (word[indexTerpilih].ToString() != "." && word[indexTerpilih].ToString() != " " && word[indexTerpilih].ToString() != "-" && word[indexTerpilih].ToString() != "'") {
                    if (jawabanButton[indexTerpilih].GetComponentInChildren<Text>().text == string.Empty) {
                        jawabanButton[indexTerpilih].GetComponentInChildren<Text>().text = word[indexTerpilih].ToString();
                        jawabanButton[indexTerpilih].GetComponent<Collider2D>().enabled = false;
                        jawabanButton[indexTerpilih].GetComponent<Image>().sprite = bgJawabanIsi;

                        //save
                        indexJawabanReveal[indexTerpilih] = 1;

                        GlobalValue.MinCoin(60);

                        bool hurufClick = false;
                        bool setAlreadyClick = false;

                        //disable the letter button 
                        for (int j = 0; j < hurufButton.Length; j++) {
                            if (hurufButton[j].GetComponent<Button>().interactable && !hurufClick && hurufButton[j].GetComponent<Collider2D>().enabled) {

                                if (hurufButton[j].GetComponentInChildren<Text>().text == jawabanButton[indexTerpilih].GetComponentInChildren<Text>().text) {
                                    hurufButton[j].GetComponent<Button>().interactable = false;
                                    hurufButton[j].GetComponent<Collider2D>().enabled = false;

                                    //save data
                                    indexHurufDelete[j] = 1;

                                    hurufClick = true;
                                }

                            }
                        }

                        //revert answer button
                        if (!hurufClick) {
                            // The letter's only tile is in another slot; emptying that slot moves
                            // the letter here, so lettersPressed stays the same and
                            // setAlreadyClick skips the count below.
                            for (int x = 0; x < jawabanButton.Length; x++) {
                                if (jawabanButton[x] != null) {
                                    if (!hurufClick && x != indexTerpilih) {

                                        //if answer button is the same with the same number letter with index terpilih
                                        if (jawabanButton[x].GetComponentInChildren<Text>().text == jawabanButton[indexTerpilih].GetComponentInChildren<Text>().text) {
                                            jawabanButton[x].GetComponentInChildren<Text>().text = string.Empty;
                                            jawabanButton[x].GetComponent<Image>().sprite = bgJawabanKosong;
                                            jawabanButton[x].GetComponent<Collider2D>().enabled = false;
                                            hurufClick = true;
                                            setAlreadyClick = true;
                                        }
                                    }
                                }
                            }
                        }

                        //if no letterbutton and answer button is the same, count the revealed letter
                        if (!setAlreadyClick)
                            lettersPressed++;

                        // This may complete the word if it was the last empty slot.
                        ChecksWinOrLose();
                    }
                    else {
                        // A punctuation or already filled position was drawn, so the whole method
                        // runs again, coin check and Save included.
                        HintRevealLetter();
                    }
                }
                else {
                    HintRevealLetter();
                }
                // Stores the reveal and tile marks so CekRevealJawaban and CekDeleteHuruf can
                // restore them.
                Save();
            }
            else {
                ShowNotifCoin();
                // The toast names the shortfall, e.g. 45 coins gives 15 more.
                SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("Not Enough Coin, " + (60 - ObscuredPrefs.GetInt("Coin")) + " more coin", 3);
            }
        }
    }

    /// <summary>
    /// Costs 40 coins and removes three tiles the answer does not need. hurufSisa is how many such
    /// tiles remain: 16 tiles and 10 letters give 6, so the hint runs at 6 and again at 3, then is
    /// refused at 0. A word over 16 letters makes it negative, so it is refused.
    /// </summary>
    public void HintDeleteLetter() {
        if (ObscuredPrefs.GetInt("Coin") >= 40) {
            int hurufSisa = remainingLetter - hurufTanpaSpasi;
            if (hurufSisa >= 3) {
                int[] cekUsedLetterhurufButton = new int[hurufButton.Length];
                int[] cekUsedLetterJawabanButton = new int[jawabanButton.Length];

                ///cek available letters in the letter button 
                ///check if letter button chosen is the same with the word that has to guess based on letters left
                ///all the letterbutton is the same with the word, contolnya di delete letter
                for (int i = 0; i < word.Length; i++) {
                    // For each character, reserves the first unreserved tile with that letter, so
                    // repeats reserve one tile each: BOOK reserves a B, two O tiles and a K.
                    // DeleteLetter never removes a reserved tile.
                    for (int j = 0; j < hurufButton.Length; j++) {
                        if (word[i].ToString() == hurufButton[j].GetComponentInChildren<Text>().text && cekUsedLetterhurufButton[j] != 1) {
                            cekUsedLetterhurufButton[j] = 1;
                            break;
                        }
                    }
                }

                // Each call removes exactly one tile, matching the drop in remainingLetter.
                for (int x = 0; x < 3; x++) {
                    DeleteLetter(cekUsedLetterhurufButton);
                    //jumlah letter sisa
                    remainingLetter--;
                }

                GlobalValue.MinCoin(40);
            }
            else {
                SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("Letters to deleted are less than 3, " + (remainingLetter - hurufTanpaSpasi).ToString() + " letter", 3);
            }
            Save();
        }
        else {
            ShowNotifCoin();
            SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("Not Enough Coin, need " + (40 - ObscuredPrefs.GetInt("Coin")) + " more coin", 3);
        }
    }

    /// <summary>
    /// Draws random tiles until one is neither reserved nor already deleted. A tile still on the
    /// board is disabled and marked. A tile already placed in a slot stays disabled; the first slot
    /// showing its letter is emptied, lettersPressed goes down and the tile is marked. The mark
    /// stops the slot-click handler from giving that tile back.
    /// </summary>
    void DeleteLetter(int[] indexLetter) {
        int indexTerpilih = UnityEngine.Random.Range(0, hurufButton.Length);

        //if the letter is available in the letterbutton
        //disable it
        if (hurufButton[indexTerpilih].GetComponent<Button>().interactable && indexLetter[indexTerpilih] != 1 && indexHurufDelete[indexTerpilih] != 1) {
            hurufButton[indexTerpilih].GetComponent<Button>().interactable = false;
            hurufButton[indexTerpilih].GetComponent<Collider2D>().enabled = false;

            indexHurufDelete[indexTerpilih] = 1;
        }

        //if letterbutton already disabled, cek jawabanfield
        else if (!hurufButton[indexTerpilih].GetComponent<Button>().interactable && indexLetter[indexTerpilih] != 1 && indexHurufDelete[indexTerpilih] != 1) {
            for (int i = 0; i < jawabanButton.Length; i++) {
                if (jawabanButton[i] != null && hurufButton[indexTerpilih].GetComponentInChildren<Text>().text == jawabanButton[i].GetComponentInChildren<Text>().text) {
                    jawabanButton[i].GetComponentInChildren<Text>().text = string.Empty;
                    jawabanButton[i].GetComponent<Image>().sprite = bgJawabanKosong;

                    lettersPressed--;

                    indexHurufDelete[indexTerpilih] = 1;

                    break;
                }
            }
        }
        //delete again
        else {
            DeleteLetter(indexLetter);
        }

    }

    /// <summary>
    /// Costs 200 coins; fills every letter slot with its correct letter, so the check that follows
    /// ends in a win. Tiles and lettersPressed are left alone, as clicks are ignored after the win.
    /// </summary>
    public void HintSolveWord() {
        if (ObscuredPrefs.GetInt("Coin") >= 200) {
            for (int i = 0; i < word.Length; i++) {
                if (word[i].ToString() != " " && word[i].ToString() != "." && word[i].ToString() != "-" && word[i].ToString() != "'") {
                    jawabanButton[i].transform.GetComponentInChildren<Text>().text = word[i].ToString();
                    jawabanButton[i].GetComponent<Image>().sprite = bgJawabanIsi;
                }
            }
            GlobalValue.MinCoin(200);
            ChecksWinOrLose();
        }
        else {
            ShowNotifCoin();
            SA_Singleton<AndroidNotificationManager>.Instance.ShowToastNotification("Not Enough Coin, need " + (200 - ObscuredPrefs.GetInt("Coin")) + " more coin", 3);
        }
    }

    /// <summary>
    /// Replaces wordData plus the level number in persistentDataPath with the reveal array, the
    /// tile-delete array, remainingLetter and the long-word array, in that order; Load reads the
    /// same order, so the two must change together.
    /// </summary>
    void Save() {
        FileStream file = File.Create(Application.persistentDataPath + "/wordData" + currentLevel + ".dat");
        BinaryWriter writer = new BinaryWriter(file);

        LevelData data = new LevelData();
        data.indexJawabanReveal = indexJawabanReveal;
        data.indexHurufDelete = indexHurufDelete;
        data.remainingLetter = remainingLetter;

        data.indexSisaJawabanReveal = indexSisaJawabanReveal;

        WriteArray(writer, data.indexJawabanReveal);
        WriteArray(writer, data.indexHurufDelete);
        writer.Write(data.remainingLetter);
        WriteArray(writer, data.indexSisaJawabanReveal);

        writer.Flush();
        file.Close();
    }

    void Load() {
        if (File.Exists(Application.persistentDataPath + "/wordData" + currentLevel + ".dat")) {
            FileStream file = File.Open(Application.persistentDataPath + "/wordData" + currentLevel + ".dat", FileMode.Open);
            BinaryReader reader = new BinaryReader(file);

            LevelData data = new LevelData();
            try {
                // The expected lengths come from the arrays allocated in Start: 30, 16 and 30. A
                // length mismatch makes ReadArray throw InvalidDataException and a short file an
                // IOException; either way the catch returns without changing any state.
                data.indexJawabanReveal = ReadArray(reader, indexJawabanReveal.Length);
                data.indexHurufDelete = ReadArray(reader, indexHurufDelete.Length);
                data.remainingLetter = reader.ReadInt32();
                data.indexSisaJawabanReveal = ReadArray(reader, indexSisaJawabanReveal.Length);
            }
            catch (System.Exception e) when (e is IOException || e is InvalidDataException) {
                file.Close();
                return;
            }
            file.Close();

            indexJawabanReveal = data.indexJawabanReveal;
            indexHurufDelete = data.indexHurufDelete;
            remainingLetter = data.remainingLetter;
            indexSisaJawabanReveal = data.indexSisaJawabanReveal;
        }
    }

    /// <summary>
    /// Writes a length prefix and then each int; null is written as length 0, which ReadArray
    /// rejects against the expected lengths of 30 and 16.
    /// </summary>
    void WriteArray(BinaryWriter writer, int[] values) {
        int length = values == null ? 0 : values.Length;
        writer.Write(length);
        for (int i = 0; i < length; i++) {
            writer.Write(values[i]);
        }
    }

    /// <summary>
    /// Demands exactly the length the field was allocated with, so a file with a different layout
    /// is refused rather than read into arrays of the wrong size.
    /// </summary>
    int[] ReadArray(BinaryReader reader, int expectedLength) {
        int length = reader.ReadInt32();
        if (length != expectedLength) {
            throw new InvalidDataException();
        }
        int[] values = new int[length];
        for (int i = 0; i < length; i++) {
            values[i] = reader.ReadInt32();
        }
        return values;
    }

    /// <summary>
    /// Clears hint state in place, keeping the array lengths, so the file Save writes next still
    /// passes Load's length checks; remainingLetter returns to the full 16 tiles.
    /// </summary>
    void Reset() {
        System.Array.Clear(indexHurufDelete, 0, indexHurufDelete.Length);
        System.Array.Clear(indexJawabanReveal, 0, indexJawabanReveal.Length);
        System.Array.Clear(indexSisaJawabanReveal, 0, indexSisaJawabanReveal.Length);
        remainingLetter = 16;
    }


    /// <summary>
    /// Re-applies saved reveals once the slots exist: each marked letter slot gets its correct
    /// letter, a locked collider and the filled sprite, and adds one to lettersPressed. Marks at
    /// positions without a slot fail the null test.
    /// </summary>
    void CekRevealJawaban() {
        for (int i = 0; i < jawabanButton.Length; i++) {
            if (jawabanButton[i] != null && indexJawabanReveal[i] == 1) {
                jawabanButton[i].transform.GetComponentInChildren<Text>().text = word[i].ToString();
                jawabanButton[i].GetComponent<Collider2D>().enabled = false;
                jawabanButton[i].GetComponent<Image>().sprite = bgJawabanIsi;
                lettersPressed++;
            }
        }
    }

    /// <summary>
    /// Disables each tile marked in indexHurufDelete, matched by tile index.
    /// </summary>
    void CekDeleteHuruf() {
        for (int i = 0; i < hurufButton.Length; i++) {
            if (indexHurufDelete[i] == 1) {
                hurufButton[i].GetComponent<Button>().interactable = false;
                hurufButton[i].GetComponent<Collider2D>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Adds through GlobalValue and shows the amounts, e.g. (10, 80) shows +10, +80 and +10.
    /// </summary>
    void AddCoinScoreWin(int coinAdd, int scoreAdd) {
        GlobalValue.AddCoin(coinAdd);
        GlobalValue.AddScore(scoreAdd);

        //textAdd coin score win
        coinAddText.text = "+" + coinAdd.ToString();
        scoreAddText.text = "+" + scoreAdd.ToString();
        coinAddBigText.text = "+" + coinAdd.ToString();
    }

    /// <summary>
    /// Draws random positions until one is not a space, hyphen or apostrophe and not yet revealed,
    /// then marks it in both reveal arrays; dots can be drawn. Each call marks one new position, so
    /// SepareWord's loop marks exactly sisaHurufLebih of them.
    /// </summary>
    void RandomRevealWordSisa() {
        int index = UnityEngine.Random.Range(0, word.Length);
        if (word[index].ToString() != " " && word[index].ToString() != "-" && word[index].ToString() != "'" && indexJawabanReveal[index] != 1) {
            indexJawabanReveal[index] = 1;
            indexSisaJawabanReveal[index] = 1;
        }
        else
            RandomRevealWordSisa();
    }

    /// <summary>
    /// Counts solved words across all levels in SemuaCompleted. Every fifth one up to 45 shows a
    /// notice and sets IsOpen for the count divided by 5, plus one: 5 opens IsOpen2, 45 opens
    /// IsOpen10, and 50 or more opens nothing.
    /// </summary>
    void CekUnlockLevel() {
        if (!ObscuredPrefs.HasKey("SemuaCompleted")) {
            ObscuredPrefs.SetInt("SemuaCompleted", 0);
        }

        ObscuredPrefs.SetInt("SemuaCompleted", ObscuredPrefs.GetInt("SemuaCompleted") + 1);

        int totalSemuaComplete = ObscuredPrefs.GetInt("SemuaCompleted");
        if (totalSemuaComplete % 5 == 0 && totalSemuaComplete / 5 < 10) {
            GameObject.Find("Scripts").GetComponent<MainMenuUI>().ShowNotif();

            ObscuredPrefs.SetInt("IsOpen" + (((totalSemuaComplete / 5)) + 1), 1);       //unlock next difficulty
        }
    }

    public void WatchVideoPlay(){
        // AdHandler is looked up by name on each call.
        GameObject.Find("AdHandler").GetComponent<AdHandler>().ShowVideoReward();
    }

    public void HideBtnVideo(){
        btnVideoPlay.SetActive(false);
    }

    public void ShowNotifCoin(){
        // The coin notice is delegated to the PlayUI on the ScriptPlay object.
        GameObject.Find("ScriptPlay").GetComponent<PlayUI>().ShowNotifCoin();
    }

    public void ShowNotifRate(){
        // Shows the rate prompt when ShowNotif is 1 and Rated is not 1; clearing ShowNotif keeps
        // it from showing again on the next Start.
        if (ObscuredPrefs.GetInt("ShowNotif") == 1 && ObscuredPrefs.GetInt("Rated") != 1){
            GameObject.Find("ScriptPlay").GetComponent<PlayUI>().ShowNotifRate();

            ObscuredPrefs.SetInt("ShowNotif", 0);
        }
    }
}
