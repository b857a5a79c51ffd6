/*
 * Builds and scrolls a board of five coloured strands drawn as rows of sphere and segment sprites.
 * A strand that changes column between two rows is bent. Rows are kept bottom-up in sequence, and
 * AddNewLine appends a row whose colour order comes from random adjacent swaps that depend on
 * GameManager.globalTime. LateUpdate returns the bottom row to the sprite pools once it drops
 * below y -4. SwitchNode swaps two columns up to their first bend and animates them straight, and
 * Rescan then finds the next bends. A bend that sinks too low ends the game and starts the ad and
 * score flow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeaveManager : MonoBehaviour
{
    public static WeaveManager instance;

    /// <summary>
    /// A static copy of this object's Transform, so the nested Node class can place and parent its
    /// sprites relative to the board.
    /// </summary>
    static Transform transform;

    public Theme[] themes;

    public int selectedTheme;
    public bool randomTheme;
    public int SelectedTheme
    {
        get
        {
            return selectedTheme;
        }
        // Assigning -1 turns on random mode: selectedTheme is set to 0 and then replaced by a
        // random unlocked theme, and Reset picks again every round.
        set
        {
            randomTheme = (value == -1);
            selectedTheme = value;
            if (randomTheme)
            {
                selectedTheme = 0;
                RandomizeTheme();
            }
        }
    }

    /// <summary>
    /// Picks uniformly among unlocked themes other than the current one. For example, with themes
    /// 0, 2 and 3 unlocked and 2 current, sum is 2, so random is 0 or 1 and the loop picks 0 or 3.
    /// With no other unlocked theme, no index matches and the selection stays the same.
    /// </summary>
    private void RandomizeTheme()
    {
        int sum = 0;
        for(int i = 0; i < themes.Length; i++)
        {
            if (themes[i].unlocked)
            {
                sum++;
            }
        }

        int lastTheme = selectedTheme;
        if(lastTheme != -1)
        {
            sum--;
        }

        int random = Random.Range(0, sum);
        for(int i = 0; i < themes.Length; i++)
        {
            if (themes[i].unlocked && lastTheme != i)
            {
                if(random == 0)
                {
                    selectedTheme = i;
                    break;
                }
                random--;
            }
        }
    }

    private Transform sphere;
    private Transform segment;

    /// <summary>
    /// colors holds one entry per strand colour index, from 0 to 4, and Node reads it by the node's
    /// color.
    /// </summary>
    [System.Serializable]
    public class Theme
    {
        public string name;
        public bool unlocked;
        public Color[] colors = new Color[5];
    }

    void Awake()
    {
        instance = this;
        transform = GetComponent<Transform>();

        // The prefabs are loaded once here. Node clones them only when the matching pool is empty.
        sphere = ((GameObject)Resources.Load("Prefabs/Sphere")).GetComponent<Transform>();
        segment = ((GameObject)Resources.Load("Prefabs/Segment")).GetComponent<Transform>();
    }

    public void Continue()
    {
        endGame = false;
    }

    /// <summary>
    /// Returns every existing row to the pools and rebuilds 11 fresh rows from a straight start.
    /// The fader is replaced, so any running switch animation is dropped.
    /// </summary>
    public void Reset()
    {
        inAnimation = false;
        rightNodes = null;
        leftNodes = null;
        rowNum = 0;

        untiedNodePerGame = 0;
        enlongate = 0;

        if(randomTheme)
        {
            RandomizeTheme();
        }

        switchfader = new Utility.Fader(0.15f);

        for (int i = 0; i < sequence.Count; i++)
        {
            Node[] t = (Node[])sequence[i];
            for (int j = 0; j < t.Length; j++)
            {
                t[j].Dispose();
            }
        }

        sequence = new ArrayList();
        lowerBendedNode = null;
        bottomRow = null;
        rowIndex = 0;

        for (int i = 0; i < 11; i++)
        {
            AddNewLine();
        }

        Rescan();

        endGame = false;
    }

    /*** PRIVATES ***/

    int numColors = 5;

    Node[] rightNodes;
    Node[] leftNodes;

    /// <summary>
    /// For each of the 4 neighbouring column pairs, this holds the lowest row in sequence where
    /// either column is bent, or -1 if there is none.
    /// </summary>
    int[] switchIndex = new int[4] { -1, -1, -1, -1 };

    int rowNum = 0;

    /// <summary>
    /// Each entry is a Node[5] row, and index 0 is the lowest row on screen.
    /// </summary>
    ArrayList sequence = new ArrayList();
    Node lowerBendedNode = null;

    [HideInInspector]
    public int lowerBendedNodeColumn;
    /// <summary>
    /// The largest bendFactor in the lowest row that has a bend. It picks which touchPositions
    /// threshold ends the game.
    /// </summary>
    int maxBendFactor;

    int rowIndex = 0;
    Node[] bottomRow;
    /// <summary>
    /// lastRow is the colour order of the next row to build, and nextRow is the order of the row
    /// above it.
    /// </summary>
    int[] lastRow;
    int[] nextRow;

    /*** METHODS ***/

    bool endGame = false;

    Node[] GetBottomRow()
    {
        return (Node[])sequence[0];
    }

    /// <summary>
    /// Each node sits at x = column*2 - 4 and aims its segment at the column its colour takes in
    /// nextSeq, 2 units higher. For example, order {0,1,2,3,4} under {1,0,2,3,4} sends colour 0
    /// from x -4 to x -2, which gives a bend of factor 1.
    /// </summary>
    void InstantiateSegments(int[] actSeq, int[] nextSeq, float y)
    {
        if (nextSeq != null)
        {
            Node[] temp = new Node[numColors];
            for (int i = 0; i < numColors; i++)
            {
                Vector3 actPos = new Vector3((i * 2) - 4, y, 0f);
                int index = GetIndex(nextSeq, actSeq[i]);
                Vector3 nextPos = new Vector3((index * 2) - 4, y + 2, 0f);
                temp[i] = new Node(actSeq[i], actPos, nextPos);
            }
            sequence.Add(temp);
            Increment();
        }
    }

    /// <summary>
    /// Walks the rows bottom-up and records the first row where each column pair has a bend. It
    /// stops early once all 4 pairs are found. The first bent node found becomes lowerBendedNode.
    /// </summary>
    void Rescan()
    {
        int countSwitch = 0;
        switchIndex = new int[4] { -1, -1, -1, -1 };
        lowerBendedNode = null;
        maxBendFactor = -1;
        for (int i = 0; i < sequence.Count; i++)
        {
            Node[] act = (Node[])sequence[i];
            for (int j = 0; j < switchIndex.Length; j++)
            {
                if (switchIndex[j] < 0)
                {
                    if (act[j].bended || act[j + 1].bended)
                    {
                        if (lowerBendedNode == null)
                        {
                            lowerBendedNode = act[j];

                            if (act[j].bended)
                            {
                                lowerBendedNodeColumn = j;
                            }
                            else
                            {
                                lowerBendedNodeColumn = j + 1;
                            }
                        }
                        switchIndex[j] = i;
                        countSwitch++;

                        if (countSwitch == 4)
                            break;
                    }
                }
            }

            //Find highest bend in the bottom row
            if (lowerBendedNode != null && maxBendFactor == -1)
            {
                // This runs only for the first row that has a bend, because a bent node's
                // bendFactor of 1 or more lifts maxBendFactor above -1.
                for(int j = 0; j < act.Length; j++)
                {
                    maxBendFactor = Mathf.Max(maxBendFactor, act[j].bendFactor);
                }
            }

            if (countSwitch == 4)
                break;
        }
    }

    void Increment()
    {
        for (int i = 0; i < switchIndex.Length; i++)
        {
            switchIndex[i]--;
        }
    }

    void Update()
    {
        if(!endGame == true && !GameManager.demoMode == true && lowerBendedNode != null)
        {
            // A larger bend ends the game at the height of a later entry: factor 1 uses the first
            // threshold and factor 4 the last.
            if (lowerBendedNode.segmentInstance != null && lowerBendedNode.segmentInstance.position.y < touchPositions[maxBendFactor - 1])
            {
                endGame = true;
                StartCoroutine(EndGameAnim());
            }
        }

        // While a switch animates, both columns slide by the eased fader value.
        if (inAnimation && !endGame)
        {
            for (int i = 0; i < rightNodes.Length; i++)
            {
                if (rightNodes[i].segmentInstance != null)
                {
                    rightNodes[i].Move(true, i == rightNodes.Length - 1, switchfader.GetCosValue());
                }
                if (leftNodes[i].segmentInstance != null)
                {
                    leftNodes[i].Move(false, i == rightNodes.Length - 1, switchfader.GetCosValue());
                }
            }

            // When the fader reaches 1, the positions are committed and the bends are rescanned.
            if (switchfader.GetValue() == 1)
            {
                FinishAnimation();
            }
        }

        // Counts only time when a game is running, the board is moving and the game is not paused.
        // The interstitial rules use this count.
        if (MenuManager.InGame && Mover.IsMoving() && !MenuManager.InPause)
        {
            playedTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Sets the odds of offering a continue. The offer passes when Random.Range(0, n) returns 0, so
    /// values 3, 2 and 1 give 1/3, 1/2 and certainty. After an offer the value becomes 4, for a 1/4
    /// chance next time.
    /// </summary>
    int continueTimes = 3;

    IEnumerator EndGameAnim()
    {
        sessionCount++;

        bool showContinue = GameManager.instance.enableRewardedVideo && GameManager.globalTime > 10f && AdvertisingManager.instance.IsRewardedReady(true) && UnityEngine.Random.Range(0,continueTimes) == 0;

        continueTimes--;
        continueTimes = Mathf.Max(0, continueTimes);

        if (showContinue)
        {
            // Set after the decrement, so this value is the one used by the next game over.
            continueTimes = 4;

            GameManager.instance.EndGame(true);
            yield return new WaitForSeconds(0.4f);
            MenuManager.instance.ShowAdHelp();
        }
        else
        {        
            // An interstitial is tried after 3 games the first time, then after 5 games. It can
            // also come earlier with enough played time: 4 games and 35 s, 3 and 100 s, or 2 and
            // 200 s. Otherwise the score shows after a short wait.
            GameManager.instance.EndGame(false);
            //Ad
            if((firstTime == true && sessionCount >= 3) || (sessionCount >= 5) || (sessionCount >= 4 && playedTime >= 35) || (sessionCount >= 3 && playedTime >= 100) || (sessionCount >= 2 && playedTime >= 200))
            {
                if (AdvertisingManager.instance.IsIntersitialReady(true))
                {
                    yield return new WaitForSeconds(0.9f);
                    // The counters restart only when an ad is actually shown.
                    sessionCount = 0;
                    playedTime = 0;
                    firstTime = false;
                    AdvertisingManager.instance.ShowInterstitialAd();
                    yield return new WaitForSeconds(0.2f);
                }
                else
                {
                    yield return new WaitForSeconds(0.4f);
                }
            }
            else
            {
                yield return new WaitForSeconds(0.4f);
            }

            MenuManager.instance.ShowScore();
        }
    }

    int sessionCount = 0;
    float playedTime = 0;

    /// <summary>
    /// Any pause or resume clears the interstitial counters.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        sessionCount = 0;
        playedTime = 0;
    }

    /// <summary>
    /// Starting negative delays the next interstitial. For example, sessionCount -2 needs 7 more
    /// games to reach the 5-game rule.
    /// </summary>
    public void ResetAdCount()
    {
        sessionCount = -2;
        playedTime = -10;
        firstTime = false;
    }

    bool inAnimation = false;
    Utility.Fader switchfader = new Utility.Fader(0.15f); 
    /// <summary>
    /// Applies the final full-column offset with saveValues, so each node keeps its new position
    /// and its bend flags are recomputed. The Rescan that follows then sees the board as it now
    /// stands.
    /// </summary>
    void FinishAnimation()
    {
        if (inAnimation)
        {
            inAnimation = false;
            for (int i = 0; i <= rowNum; i++)
            {
                if (rightNodes[i].segmentInstance != null)
                {
                    rightNodes[i].Move(true, i == rowNum, 1, true);
                }
                if (leftNodes[i].segmentInstance != null)
                {
                    leftNodes[i].Move(false, i == rowNum, 1, true);
                }
            }
            rightNodes = null;
            leftNodes = null;
            Rescan();
        }
    }

    /*** POOLING SIMULATE ***/
    [System.Serializable]
    public class Node
    {
        /// <summary>
        /// A node is one strand's sphere and the segment from it to the row above. Its sprites are
        /// taken from the pools on creation and pushed back on Dispose.
        /// </summary>
        public int color;
        public Transform sphereInstance;
        public Transform sphereShadow;
        public Transform segmentInstance;
        public Transform segmentShadow;
        public bool bended;
        public int bendFactor;
        /// <summary>
        /// Guards Dispose and Move, so a node never pushes its sprites twice or moves sprites that
        /// another node now uses.
        /// </summary>
        bool disposed = false;

        /// <summary>
        /// The position relative to the board, and the vector from this sphere to where the segment
        /// ends in the next row.
        /// </summary>
        Vector3 actPos;
        Vector3 nextOffset;

        Vector3 offset;
        Vector3 usedOffset;
        Quaternion rot;

        /// <summary>
        /// Fixed when the node is created, so straightening the strand later still counts this node
        /// when its row is recycled.
        /// </summary>
        public bool originallyBended;

        public Node(int clr, Vector3 actPos, Vector3 nextPos)
        {
            this.actPos = actPos;

            nextOffset = nextPos - actPos;
            color = clr;

            // Pops from the pool when it holds something, and otherwise clones the prefab.
            if (instance.sphereBucketIndex == 0)
            {
                sphereInstance = Instantiate(instance.sphere, actPos + transform.position, Quaternion.identity) as Transform;
            }
            else
            {
                sphereInstance = instance.sphereBucket[--instance.sphereBucketIndex];
                sphereInstance.position = actPos + transform.position;
                sphereInstance.rotation = Quaternion.identity;
            }
            sphereShadow = sphereInstance.GetChild(0);
            sphereInstance.GetComponent<SpriteRenderer>().color = instance.themes[instance.SelectedTheme].colors[clr];
            // Columns alternate sorting layers. For example, x -2 is column 1, which is odd and
            // gets order 1.
            sphereInstance.GetComponent<SpriteRenderer>().sortingOrder = Mathf.RoundToInt((actPos.x + 4f) * 0.5f) % 2 == 1 ? 1 : 0;
            sphereInstance.parent = transform;

            // The segment is turned from up toward the next row, clockwise when it leans right.
            rot = Quaternion.AngleAxis(Vector3.Angle(Vector3.up, nextOffset) * (nextPos.x > actPos.x ? -1 : 1), Vector3.forward);

            if (instance.segmentBucketIndex == 0)
            {
                segmentInstance = Instantiate(instance.segment, sphereInstance.position, rot) as Transform;
            }
            else
            {
                segmentInstance = instance.segmentBucket[--instance.segmentBucketIndex];
                segmentInstance.position = sphereInstance.position;
                segmentInstance.rotation = rot;
            }
            segmentShadow = segmentInstance.GetChild(0);
            // The y scale equals the segment's length: 2 for a straight segment and more for a
            // diagonal one.
            segmentInstance.localScale = new Vector3(1, (nextPos - actPos).magnitude, 1);
            segmentInstance.GetComponent<SpriteRenderer>().color = instance.themes[instance.SelectedTheme].colors[clr];
            segmentInstance.GetComponent<SpriteRenderer>().sortingOrder = Mathf.RoundToInt((actPos.x + 4f) * 0.5f) % 2 == 1 ? 1 : 0;
            segmentInstance.parent = transform;

            bended = (nextOffset.x != 0);
            // bendFactor is the number of columns the strand shifts. For example, an x offset of 4
            // gives 2.
            bendFactor = Mathf.Abs(Mathf.RoundToInt(nextOffset.x * 0.5f));

            originallyBended = (actPos.x != nextPos.x);

            sphereShadow.position = sphereInstance.position + shadowOffset;
            segmentShadow.position = segmentInstance.position + shadowOffset;
        }

        /// <summary>
        /// Each bucket holds 100 entries, and the index moves up by one per push.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
                instance.sphereBucket[instance.sphereBucketIndex++] = sphereInstance;
                instance.segmentBucket[instance.segmentBucketIndex++] = segmentInstance;
            }
        }

        /// <summary>
        /// Moves the node a fraction alpha of one column, 2 units, to the right or left.
        /// </summary>
        public void Move(bool right, bool lastNode = false, float alpha = 1, bool saveValues = false)
        {
            if (disposed)
            {
                return;
            }

            // right gives +2 on x and left gives -2. For example, a node at x -2 moving right with
            // alpha 0.5 sits at x -1.
            offset = Vector3.left * (right ? -2 : 2) * alpha;

            usedOffset = nextOffset;
            // The top node keeps its segment's end fixed, so its segment straightens or bends. For
            // example, a right-moving node with offset (2,2) at alpha 1 ends at (0,2), which is
            // straight.
            if (lastNode)
            {
                usedOffset -= offset;
            }

            sphereInstance.localPosition = actPos + offset;

            rot = Quaternion.AngleAxis(Vector3.Angle(Vector3.up, usedOffset) * (usedOffset.x > 0 ? -1 : 1), Vector3.forward);
            segmentInstance.localPosition = actPos + offset;
            segmentInstance.localScale = new Vector3(1, usedOffset.magnitude, 1);
            segmentInstance.rotation = rot;

            // Only a committed move updates actPos and the bend data. Intermediate frames leave
            // them as they were, so the next frame still starts from the old spot.
            if (saveValues)
            {
                if (lastNode)
                {
                    nextOffset = usedOffset;
                }

                actPos = sphereInstance.localPosition;

                bended = (nextOffset.x != 0);
                bendFactor = Mathf.Abs(Mathf.RoundToInt(nextOffset.x * 0.5f));
            }
            else
            {
                // While it moves, the node reports itself as not bent, so Rescan ignores it.
                bended = false;
            }

            sphereShadow.position = sphereInstance.position + shadowOffset;
            segmentShadow.position = segmentInstance.position + shadowOffset;
        }
    }

    Transform[] sphereBucket = new Transform[100];
    Transform[] segmentBucket = new Transform[100];
    int sphereBucketIndex = 0;
    int segmentBucketIndex = 0;




    /// <summary>
    /// The per-bendFactor y limits used by Update to end the game.
    /// </summary>
    float[] touchPositions = new float[4] { 1.283f, 1.708049f, 1.852921f, 1.928f};
    public Transform zero;


    bool firstTime = true;

    /// <summary>
    /// Each shadow sits down and to the right of its sprite, and is re-placed after every move.
    /// </summary>
    static Vector3 shadowOffset = new Vector3(0.19f, -0.19f, 0);



    public float untiedNodePerGame;

    public float newKnotTimer;


    int enlongate = 0;
    /// <summary>
    /// Stretches each bottom-row segment to 17 on the y scale, shifted below its sphere. With set,
    /// LateUpdate reapplies the stretch to each new bottom row until three rows have been recycled.
    /// </summary>
    public void Enlongate(bool set = true)
    {
        if (set)
        {
            enlongate = 3;
        }

        for (int i = 0; i < bottomRow.Length; i++)
        {
            float bottomY = 17;

            bottomRow[i].segmentInstance.position = bottomRow[i].sphereInstance.position - Vector3.up * (bottomY - 3.5f);

            bottomRow[i].segmentInstance.localScale = new Vector3(1, bottomY, 1);
        }
    }

    void LateUpdate()
    {
        if (bottomRow != null)
        {
            if (enlongate > 0)
            {
                Enlongate(false);
            }

            //Object Pooling
            if (bottomRow[0].sphereInstance.position.y < -4)
            {
                // Counting down here makes the stretch follow the new bottom rows.
                enlongate--;

                // Each bent node in the row counts once.
                float untiedNodesCount = 0;
                for (int i = 0; i < bottomRow.Length; i++)
                {
                    if (bottomRow[i].originallyBended)
                    {
                        untiedNodesCount++;
                    }

                    bottomRow[i].Dispose();
                }

                if (!GameManager.demoMode)
                {
                    // Half the count is credited, so one crossing, which bends two nodes, gives 1.
                    GameManager.instance.AddUntiedNodes(untiedNodesCount * 0.5f); untiedNodePerGame += untiedNodesCount * 0.5f;
                }

                // Dropping one row and adding one keeps the row count steady.
                sequence.RemoveAt(0);
                bottomRow = GetBottomRow();
                AddNewLine();
            }
        }
        else
        {
            // After Reset, bottomRow is null until this first LateUpdate.
            bottomRow = GetBottomRow();
        }

        // During a switch the moving nodes report not bent, so the rescan finds the remaining
        // bends.
        if (inAnimation)
        {
            Rescan();
        }
    }

    /// <summary>
    /// Any running switch is committed first. Then columns numSwitch and numSwitch+1 swap from row
    /// 0 up to their first bend, and the animation sends them to their new places.
    /// </summary>
    public void SwitchNode(int numSwitch)
    {
        if (endGame)
            return;

        if (inAnimation)
        {
            FinishAnimation();
        }

        rowNum = switchIndex[numSwitch];
        // A bend in row 0 or above row 9 is ignored. Index -1, meaning no bend, is ignored too.
        if (rowNum > 0 && rowNum <= 9)
        {
            inAnimation = true;
            switchfader.StartFadeUp(1);
            rightNodes = new Node[rowNum + 1];
            leftNodes = new Node[rowNum + 1];
            for (int i = 0; i <= rowNum; i++)
            {
                Node[] temp = (Node[])sequence[i];
                // The rows are swapped in place at once. Only the sprites animate toward the new
                // columns.
                rightNodes[i] = temp[numSwitch];
                leftNodes[i] = temp[numSwitch + 1];
                Node tempNode = temp[numSwitch];
                temp[numSwitch] = temp[numSwitch + 1];
                temp[numSwitch + 1] = tempNode;
            }
        }
    }

    public int limit;

    float rowMaxNodes = 0;
    int rowMinNodes = 0;

    /// <summary>
    /// Builds the row for the current lastRow and nextRow, then chooses how many adjacent swaps the
    /// following row gets.
    /// </summary>
    void AddNewLine()
    {
        if(rowIndex == 0)
        {
            lastRow = nextRow = new int[] { 0, 1, 2, 3, 4 };
        }

        InstantiateSegments(lastRow, nextRow, rowIndex * 2);

        //Hardness
        int pass = Random.Range(0, 3);

        // pass is 0 to 2 swaps. Before 20 s it is capped at 1, and before 55 s it is sometimes
        // capped at 1.
        if (GameManager.globalTime < 20)
        {
            pass = Mathf.Min(pass, 1);
        }
        else if (GameManager.globalTime < 55)
        {
            pass = Mathf.Min(pass, Random.Range(1,3));
        }

        // The fifth row always asks for one swap before balancing. Rows below it are built
        // straight.
        if(rowIndex == 4)
        {
            pass = 1;
        }

        lastRow = nextRow;

        // This limit caps how much swapping can pile up over consecutive rows. It grows from 2
        // toward 4 as time passes.
        limit = 2;
        if (GameManager.globalTime <= 10)
        {
            limit = 2;
        }
        else if (GameManager.globalTime <= 30)
        {
            limit = Random.Range(2, 4);
        }
        else if (GameManager.globalTime <= 80)
        {
            limit = 3;
        }
        else if (GameManager.globalTime <= 150)
        {
            limit = Random.Range(3, 5);
        }
        else
        {
            limit = 4;
        }

        // Each swap adds 0.5 to rowMaxNodes. For example, with limit 2, four rows of one swap
        // reach 2 and force a straight row. Three straight rows in a row then force 1 or 2 swaps.
        // This balancing stops after 250 s.
        if (GameManager.globalTime < 250)
        {
            if (pass > 0)
            {
                rowMaxNodes += pass * 0.5f;
            }
            else
            {
                rowMaxNodes = 0;
            }

            if (rowMaxNodes >= limit)
            {
                pass = 0;
                rowMaxNodes = 0;
            }

            if(pass == 0)
            {
                rowMinNodes++;
            }
            else
            {
                rowMinNodes = 0;
            }

            if(rowMinNodes >= 3)
            {
                pass = Random.Range(1, 3);
                rowMaxNodes += pass * 0.5f;
                rowMinNodes = 0;
            }
        }

        // Rows 0 to 3 get no swaps, so the board starts straight.
        nextRow = GeneratePermutation(lastRow, rowIndex < 4 ? 0 : pass);

        rowIndex++;
        Rescan();
    }

    /// <summary>
    /// Returns 0 if the colour is missing.
    /// </summary>
    int GetIndex(int[] seq, int num)
    {
        for (int i = 0; i < numColors; i++)
        {
            if (seq[i] == num)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Applies pass random swaps to a copy of the base order. A negative pass counts as 0.
    /// </summary>
    int[] GeneratePermutation(int[] baseSeq, int pass = 1)
    {
        if (pass < 0)
        {
            pass = 0;
        }

        int[] tempSeq = (int[])baseSeq.Clone();
        for (int i = 0; i < pass; i++)
        {
            // The index ranges from 0 to 3, so rand + 1 always stays within the five columns.
            int rand = Random.Range(0, numColors - 1);
            int tempClr = tempSeq[rand];
            tempSeq[rand] = tempSeq[rand + 1];
            tempSeq[rand + 1] = tempClr;
        }
        return tempSeq;
    }

}
