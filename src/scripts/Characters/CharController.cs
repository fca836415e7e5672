/*
 * Runs one draggable character: it hooks the drop zones on its body (clothes, hands, glasses,
 * hats, ice cream) and the ObjectController mouse events, then keeps sprite, worn items and a GUI
 * preview in step. A drag starts in HandleMouseDown, which frees any socket and turns on free
 * sockets' colliders. HandleMouseHold previews the stance of the socket under the pointer, and
 * HandleMouseUp hands the character to that socket. Items dropped in a zone come back through the
 * PlacedInContainer handlers, which place the item, copy the character's sorting order and mirror
 * it in the GUI via ShowInMenu. LateUpdate starts or stops scuba bubbles as the character enters
 * or leaves the underwater room.
 */
using UnityEngine;
using System.Collections;


namespace Zalmera
{
    /// <summary>
    /// OC is read in Start without a null check, so the required ObjectController must be on the
    /// same GameObject.
    /// </summary>
    [RequireComponent(typeof(ObjectController))]
    public class CharController : MonoBehaviour
    {
        #region Fields / Variables

        public System.Action<Transform> SocketFound;
        #region charType ENUM
        /// <summary>
        /// The members take the implicit values 0 to 9, not powers of two, so the code compares
        /// them with == and never combines them as bit masks.
        /// </summary>
        [System.FlagsAttribute]
        public enum CharType
        {
            DAD,                        // = 0
            MOM,                        // = 1
            TEENGIRL,                   // = 2
            TEENBOY,                    // = 3
            GIRL,                       // = 4
            BOY,                        // = 5
            BABYGIRL,                   // = 6
            BABYBOY,                    // = 7
            ICECREAMGUY,                // = 8
            LIFEGUARD                   // = 9

        }
        #endregion

        #region StanceType ENUM
        /// <summary>
        /// Each stance matches one of CharacterSocket.sType and one of the ClothesID states STAND,
        /// SIT and SLEEP; ChangeStateTo keeps these three in step.
        /// </summary>
        public enum StanceType
        {
            STANDING = 0,
            SITTING = 1,
            SLEEPING = 2
        }
        #endregion

        /// <summary>
        /// Chooses the GUI preview group in GetCharacterView, the clothes that fit in
        /// HandeleCharClothes, and the size and offset of worn items.
        /// </summary>
        public CharController.CharType Character;
        /// <summary>
        /// Its SpriteRenderer gets the stance sprite, and its sorting order is copied onto every
        /// item placed on the character.
        /// </summary>
        public Transform CharSprite;
        public CharController.StanceType CurrentStance;

        public Transform ContainerCharacters;                       // Parent of some CharacterViews
        public Sprite StandingSprite;                           // The Sprite the Char will need when standing up
        public Sprite SittingSprite;                            // the Sprite the Char will need when sitting on a chair/bed

        public Sprite SleepingSprite;                           // the Sprite the Char will need when sleeping in a bed
        /// <summary>
        /// Holds the worn outfit as its first child; ChangeStateTo, ScubaBubbles and ShowClothes
        /// all read child 0 as the current outfit.
        /// </summary>
        public Transform OutfitZone;

        /// <summary>
        /// Every zone is found by the tag on its Transform, so each tag should be used once;
        /// FindDropZone returns the first match.
        /// </summary>
        [HeaderAttribute("Dropzones")]
        public CharController.ZoneInfo[] DropZones;             // The Zones where child content can be placed several points are needed not one to make it more natural

        private ObjectController OC;                          // Class that deals with all kind of effects to the objects.
        private SortingLayer SL;                              // Class that deals with al sorting layer effects
        private Transform HoveringOver;                         // The Object this Char is hovering over
        private CharacterSocket CS;
        private GameManager GM;                                 // Class with some spectial veriables to to with gameplay
        private bool IsUnderWater;                              // The char is now underwater or just above water level ? 
        private Transform Scubabubbles;                         // The scuba bubble if Scuba gear is equiped
        private UIController UC;                                 // Controlling the UI
        private Transform CharViewHat;
        private Transform CharViewGlasses;
        private Transform CharViewHandL;
        private Transform CharViewHandR;
        private Transform CharViewOutfit;
        private Transform CharViewIceCreamBox;
        /// <summary>
        /// Only one scale coroutine runs at a time, so a quick press and release can't leave two
        /// lerps fighting over localScale.
        /// </summary>
        private Coroutine Scaling;                              // the scaling under way, stopped when the next one starts
        /// <summary>
        /// Set to null when the character is picked up; Start skips ChangeStateTo when it is
        /// already set.
        /// </summary>
        [HideInInspector]
        public Transform InSocket;                            // is they char placed in a socket
        #endregion

        #region Start
        void Start()
        {
            SL = SortingLayer.Instance;             // Sorting layer instance
            OC = GetComponent<ObjectController>();  // reference to the object controller
            GM = GameManager.Instance;              // Game Manager Instance
            UC = UIController.Instance;             // The UI Controller instance

            GetCharacterView();                     // get the character views in the GUI

            // Zone creation for clothes stuff gear etc.
            foreach (var zone in DropZones)
            {
                // Captures the editor placement as the standing position before any stance change
                // moves the zones, so ChangeStateTo can restore it.
                zone.defaultPos = zone.Zone.localPosition;

                // A zero SitOffset means no sitting position was set, so the zone stays at its
                // standing position when sitting.
                if (zone.SitOffset == Vector2.zero)
                    zone.SitOffset = zone.defaultPos;
            }

            if (transform.Find("Scuba Bobbles")!=null)
                Scubabubbles = transform.Find("Scuba Bobbles");

            // Runs before ChangeStateTo so a starting outfit is already under OutfitZone when the
            // stance is set, and its ClothesID state matches the stance.
            ShowClothes();      // Init start of the hats etc.

            if (InSocket == null)
                ChangeStateTo(CurrentStance);

            // Applies placement and GUI preview to items already in the zones when the level
            // loads; clothes are left out because ShowClothes has handled them.
            InitSetup();

            //add Listener for the Zones;
            ZoneInfo Zone = FindDropZone("CharClothes");
            // Every zone tag is optional; a missing zone just gets no handler, and OnDestroy
            // repeats the same lookups to unsubscribe.
            if (Zone != null)
                Zone.Zone.GetComponent<ContainerController>().PlacedInContainer += HandeleCharClothes;

            Zone = FindDropZone("CharHandL");
            if (Zone != null)
                Zone.Zone.GetComponent<ContainerController>().PlacedInContainer += HandeleCharHandL;


            Zone = FindDropZone("CharHandR");
            if (Zone != null)
                Zone.Zone.GetComponent<ContainerController>().PlacedInContainer += HandeleCharHandR;


            Zone = FindDropZone("CharGlasses");
            if (Zone != null)
                Zone.Zone.GetComponent<ContainerController>().PlacedInContainer += HandeleCharGlasses;


            Zone = FindDropZone("CharHats");
            if (Zone != null)
                Zone.Zone.GetComponent<ContainerController>().PlacedInContainer += HandeleCharHats;


            Zone = FindDropZone("CharIceCream");
            if (Zone != null)
                Zone.Zone.GetComponent<ContainerController>().PlacedInContainer += HandeleCharIceCream;
            //--------------------------------------

            // Add Listeners for objectcontrolls
            OC.OnObjectMouseDown += HandleMouseDown;
            OC.OnObjectMouseHold += HandleMouseHold;
            OC.OnObjectMouseUp += HandleMouseUp;
        }
        /// <summary>
        /// Mirrors Start, so the zones and the ObjectController stop calling into a destroyed
        /// character.
        /// </summary>
        void OnDestroy()
        {
            //Find all the zones and unsubscribe to the events;
            ZoneInfo Zone = FindDropZone("CharClothes");
            if (Zone != null)
                Zone.Zone.GetComponent<ContainerController>().PlacedInContainer -= HandeleCharClothes;


            Zone = FindDropZone("CharHandL");
            if (Zone != null)
                Zone.Zone.GetComponent<ContainerController>().PlacedInContainer -= HandeleCharHandL;


            Zone = FindDropZone("CharHandR");
            if (Zone != null)
                Zone.Zone.GetComponent<ContainerController>().PlacedInContainer -= HandeleCharHandR;


            Zone = FindDropZone("CharGlasses");
            if (Zone != null)
                Zone.Zone.GetComponent<ContainerController>().PlacedInContainer -= HandeleCharGlasses;


            Zone = FindDropZone("CharHats");
            if (Zone != null)
                Zone.Zone.GetComponent<ContainerController>().PlacedInContainer -= HandeleCharHats;

            Zone = FindDropZone("CharIceCream");
            if (Zone != null)
                Zone.Zone.GetComponent<ContainerController>().PlacedInContainer -= HandeleCharIceCream;
            //---

            // Remove all the listeners for objectcontrols
            OC.OnObjectMouseDown -= HandleMouseDown;
            OC.OnObjectMouseHold -= HandleMouseHold;
            OC.OnObjectMouseUp -= HandleMouseUp;
        }
        #endregion

        #region Lateupdate
        void LateUpdate()
        {
            // Only the change into the underwater room starts bubbles. Leaving stops them again
            // every frame, and that stop is cheap. IsUnderWater is set to true even when
            // ScubaBubbles does nothing for lack of scuba gear. So gear put on while already
            // underwater shows no bubbles until the character leaves and comes back.
            if (OC.IsInRoom == GM.UnderWaterRoom)
            {
                if (!IsUnderWater)
                {
                    IsUnderWater = true;
                    ScubaBubbles(true);
                }
            }
            else
            {
                ScubaBubbles(false);
                IsUnderWater = false;
            }
        }
        #endregion


        #region Mouse down handeling
        /// <summary>
        /// 
        /// Is called when you mousedown on the Character
        /// </summary>
        public void HandleMouseDown()
        {
            // Tells the socket to let go before the reference is cleared, so the socket doesn't
            // stay marked as holding this character.
            if (InSocket != null)
            {
                // Free the socket
                InSocket.GetComponent<CharacterSocket>().RemoveChar(this.transform);
                InSocket = null;
            }

            // Sockets are hoverable only during a drag: free sockets get their colliders here and
            // HandleMouseUp turns all of them off again.
            foreach (var socket in GM.AllCharacterSockets) // Loop over the sockets in the LEVEL
            {
                if (!socket.Occupied) // is the socket taken ?
                    socket.GetComponent<BoxCollider2D>().enabled = true; // enable the sockets
            }
            if (Scaling != null) StopCoroutine(Scaling);
            // Grows the character to 1.1 while held; HandleMouseUp lerps it back to 1.
            Scaling = StartCoroutine(ScaleCharacter(true));             // zijn origale schaal heeft hij natuurlijk al bij het begin van het spel bepaald oftewel 1 staat in je object holder

            // Logs the character's object name as a statistics screen view each time it is picked
            // up.
            GoogleAnalyticsV4.instance.LogScreen(transform.name);       // Statistics
        }
        #endregion
        #region Mouse hold handeling
        /// <summary>
        /// Runs every frame of a drag and previews the stance of the first object under the
        /// pointer. A free socket sets its stance, an occupied socket leaves the current stance
        /// alone, and anything else or nothing resets to standing.
        /// </summary>
        public void HandleMouseHold()
        {
            if (OC.NowHoveringOver.Count > 0)
            {
                HoveringOver = OC.NowHoveringOver[0];

                if (HoveringOver.GetComponent<CharacterSocket>() != null)
                {
                    // Kept in CS because HandleMouseUp reads CS.Occupied; the release therefore
                    // relies on a HandleMouseHold call for this same socket earlier in the drag.
                    CS = HoveringOver.GetComponent<CharacterSocket>();

                    if (!CS.Occupied) // is the socket taken ?
                    {
                        if (CS.CharPosition == CharacterSocket.sType.STANDING)
                            ChangeStateTo(StanceType.STANDING);

                        else if (CS.CharPosition == CharacterSocket.sType.SITTING)
                            ChangeStateTo(StanceType.SITTING);

                        else if (CS.CharPosition == CharacterSocket.sType.SLEEPING)
                            ChangeStateTo(StanceType.SLEEPING);
                    }
                }
                else
                {
                    ChangeStateTo(StanceType.STANDING);
                }
            }
            else
                ChangeStateTo(StanceType.STANDING);
        }
        #endregion
        #region Mouse up handeling
        public void HandleMouseUp()
        {
            if (Scaling != null) StopCoroutine(Scaling);
            Scaling = StartCoroutine(ScaleCharacter(false));
            // Drops into the socket only when the first hovered object is a CharacterSocket.
            // Otherwise the character stays where it was released.
            if (OC.NowHoveringOver.Count > 0 && OC.NowHoveringOver[0].GetComponent<CharacterSocket>() != null) // Is there a Charactersocket near?
            {

                if (!CS.Occupied) // is the socket taken ?
                {
                    OC.NowHoveringOver[0].GetComponent<CharacterSocket>().ResiveChar(this.transform);   // The Character gets entered in the socket
                }
            }

            // Runs after the hand-off so the socket still has its collider while it receives the
            // character; afterwards no socket stays hoverable between drags.
            foreach (var socket in GM.AllCharacterSockets) // Loop over the sockets in the LEVEL
            {
                socket.GetComponent<BoxCollider2D>().enabled = false;   // disable the sockets
            }
        }

        /// <summary>
        /// Lerps from the scale at the moment the coroutine starts, so a drag cut short starts from
        /// a partial scale. t goes up by 0.1 a frame, reaching the target in about ten frames, and
        /// Lerp clamps t at 1.
        /// </summary>
        private IEnumerator ScaleCharacter(bool scaleUp)
        {
            Vector3 from = this.transform.localScale;
            float count = 0;

            if (scaleUp)
            {
                while (count < 1)
                {
                    count += 0.1f;
                    this.transform.localScale = Vector3.Lerp(from, new Vector3(1.1f, 1.1f, 1f), count);

                    yield return null;
                }
            }
            else
            {
                while (count < 1)
                {
                    count += 0.1f;
                    this.transform.localScale = Vector3.Lerp(from, new Vector3(1, 1, 1), count);

                    yield return null;
                }
            }
        }

        #endregion

        #region Handeling placing objects in certain spots for the GUI
        public void HandeleCharIceCream(Transform obj)
        {
            // The ice cream box sits at the zone origin for every character. Other ice cream
            // objects are offset and sized per age group.
            if (obj.transform.name == "IceCreamBox")
            {
                obj.localPosition = new Vector3(0f, 0f, -0.02f);
            }
            else
            {

                // TeenageSize multiplies the item's scale as it arrives, for teens, children and
                // babies. For example 0.8 on a scale of 1 gives 0.8. DAD, MOM, ICECREAMGUY and
                // LIFEGUARD keep the scale and only get the lower offset.
                float TeenageScale = obj.GetComponent<Floater>().TeenageSize;
                if (Character == CharType.TEENBOY || Character == CharType.TEENGIRL)
                {
                    obj.localScale = new Vector3(obj.localScale.x * TeenageScale, obj.localScale.y * TeenageScale, obj.localScale.z);
                    obj.localPosition = new Vector3(0.1f, 0.045f, -0.02f);
                }
                else if (Character == CharType.BOY || Character == CharType.GIRL)
                {
                    obj.localScale = new Vector3(obj.localScale.x * TeenageScale, obj.localScale.y * TeenageScale, obj.localScale.z);
                    obj.localPosition = new Vector3(0.1f, 0.349f, -0.02f);
                }
                else if (Character == CharType.BABYBOY || Character == CharType.BABYGIRL)
                {
                    obj.localScale = new Vector3(obj.localScale.x * TeenageScale, obj.localScale.y * TeenageScale, obj.localScale.z);
                    obj.localPosition = new Vector3(0.1f, 0.1f, -0.02f);
                }
                else
                {
                    obj.localPosition = new Vector3(0.1f, -0.4f, -0.02f);
                }
            }


            // Takes the character sprite's current order so the item draws with the character; the
            // negative z offsets keep it in front.
            SL.SetSortingOrderTo(obj, SL.GetCurrentSortingOrder(CharSprite));
            SL.SetSortingLayerTo(obj, "Elements");
            ShowInMenu(CharViewIceCreamBox, obj);
        }

        /// <summary>
        /// Hats and glasses all use one fixed offset from their zone, with no per-character change.
        /// </summary>
        private void HandeleCharHats(Transform obj)
        {
            obj.localPosition = new Vector3(0f, 0f, -0.011f);
            SL.SetSortingOrderTo(obj, SL.GetCurrentSortingOrder(CharSprite));
            SL.SetSortingLayerTo(obj, "Elements");
            ShowInMenu(CharViewHat, obj);
        }
        private void HandeleCharGlasses(Transform obj)
        {
            obj.localPosition = new Vector3(0f, 0f, -0.02f);
            SL.SetSortingOrderTo(obj, SL.GetCurrentSortingOrder(CharSprite));
            SL.SetSortingLayerTo(obj, "Elements");
            ShowInMenu(CharViewGlasses, obj);
        }
        private void HandeleCharHandL(Transform obj)
        {
            // Items flagged flipInLeftHand are mirrored on x and get their z rotation negated, but
            // only if not already mirrored. HandeleCharHandR does the reverse, so the item faces
            // the other way in each hand.
            if (obj.GetComponent<ObjectController>().flipInLeftHand == true)
            {
                if (obj.localScale.x > 0)
                {
                    obj.localScale = new Vector3(obj.localScale.x * -1, obj.localScale.y, obj.localScale.z);
                    obj.localRotation = Quaternion.Euler(obj.localRotation.eulerAngles.x, obj.localRotation.eulerAngles.y, obj.localRotation.eulerAngles.z * -1);
                }

            }

            obj.localPosition = new Vector3(0f, 0f, -0.03f);
            SL.SetSortingOrderTo(obj, SL.GetCurrentSortingOrder(CharSprite));
            // Items tagged iceCream use their own grip offset, replacing the default set above; z
            // stays the same.
            if (obj.tag == "iceCream")
            {
                obj.localPosition = new Vector3(0.2f, 0.4f, -0.03f);
            }
            SL.SetSortingLayerTo(obj, "Elements");
            ShowInMenu(CharViewHandL, obj);

        }
        /// <summary>
        /// Un-mirrors flagged items that were left flipped by the left hand, checking for negative
        /// x scale so a second call doesn't flip them back.
        /// </summary>
        private void HandeleCharHandR(Transform obj)
        {
            if (obj.GetComponent<ObjectController>().flipInLeftHand == true)
            {
                if (obj.localScale.x < 0)
                {
                    obj.localScale = new Vector3(obj.localScale.x * -1, obj.localScale.y, obj.localScale.z);
                    obj.localRotation = Quaternion.Euler(obj.localRotation.eulerAngles.x, obj.localRotation.eulerAngles.y, obj.localRotation.eulerAngles.z * -1);
                }
            }

            obj.localPosition = new Vector3(0f, 0f, -0.03f);
            SL.SetSortingOrderTo(obj, SL.GetCurrentSortingOrder(CharSprite));
            if (obj.tag == "iceCream")
            {
                obj.localPosition = new Vector3(0.2f, 0.4f, -0.03f);
            }
            SL.SetSortingLayerTo(obj, "Elements");
            ShowInMenu(CharViewHandR, obj);
        }
        /// <summary>
        /// Placeholders are updated first because the incoming outfit may hide the hat, glasses or
        /// mouth, even when it turns out not to fit. Clothes whose FitsOn lists this Character move
        /// into OutfitZone through ShowClothes. Any other clothes fold up and fall to the
        /// character's feet under their default parent.
        /// </summary>
        private void HandeleCharClothes(Transform obj)
        {
            HidePlaceholders(obj);
            bool doesItNotFit = true;

            foreach (CharType fit in obj.GetComponent<ClothesID>().FitsOn)
            {
                if (fit == Character)
                {
                    obj.localPosition = new Vector3(0f, 0f, 0f);
                    ShowClothes();
                    doesItNotFit = false;
                }
            }

            if (doesItNotFit)
            {
                StartCoroutine(obj.GetComponent<ClothesID>().FalltoFeet(transform.position.y, PositionToFall(obj)));
                obj.SetParent(obj.GetComponent<ObjectController>().SetDefaultParent);
                obj.GetComponent<ClothesID>().SetToState(ClothesID.StateType.FOLDED);
                // Recomputes sorting from the item's stored original layer, now that it no longer
                // borrows the character's order.
                SortingLayer.Instance.CalculateSortingLayerAndNr(obj, true, obj.GetComponent<ObjectController>().OriginalSortingLayer);
            }
        }

        #endregion

        /// <summary>
        /// Is being called when the clothes needs to be visible on the character
        /// </summary>
        public void ShowClothes()
        {
            // GetComponentsInChildren includes the zone or OutfitZone itself at index 0, so Length
            // > 1 means it holds at least one item and index 1 is the first child. A zone tagged
            // CharClothes must exist, as the result of FindDropZone is used without a null check.
            var wearItems = FindDropZone("CharClothes").Zone.GetComponentsInChildren<Transform>();
            var allclothes = OutfitZone.GetComponentsInChildren<Transform>();

            if (allclothes.Length > 1)
            {
                // The old outfit is thrown off before the new one is moved into OutfitZone; in the
                // other order the new outfit would be found at index 1 and dropped at once.
                DescartClothes(allclothes[1]);
            }
            if (wearItems.Length > 1)
            {
                ChangeClothes(wearItems[1]);
            }

        }
        /// <summary>
        /// Changes the outfit state
        /// </summary>
        private void ChangeClothes(Transform CurrentClothes)
        {


            // Turns off the item's own order calculation so that ObjectController doesn't replace
            // the sorting order copied from the character a few lines below.
            CurrentClothes.GetComponent<ObjectController>().CalcOrderNr = false;

            ShowInMenu(CharViewOutfit, CurrentClothes);

            if (Character == CharType.MOM)
            {
                // Sizes are stored as percentages: an OnMomSize of 80 gives a uniform scale of
                // 0.8. Characters other than MOM and the teens keep the scale the outfit arrived
                // with.
                float scale = CurrentClothes.GetComponent<ClothesID>().OnMomSize / 100f;
                CurrentClothes.localScale = new Vector3(scale, scale, scale);
            }
            else if (Character == CharType.TEENGIRL || Character == CharType.TEENBOY)
            {
                float scale = CurrentClothes.GetComponent<ClothesID>().OnTeenSize / 100f;
                CurrentClothes.localScale = new Vector3(scale, scale, scale);
            }

            CurrentClothes.SetParent(OutfitZone);
            CurrentClothes.localPosition = new Vector3(0f, 0f, 0f);
            SL.SetSortingLayerTo(CurrentClothes, "Elements");
            SortingLayer.Instance.SetSortingOrderTo(CurrentClothes, SortingLayer.Instance.GetCurrentSortingOrder(CharSprite));

            // The outfit's ClothesID state follows the current stance, so it fits a character
            // already sitting or sleeping.
            if (CurrentStance == StanceType.STANDING)
                CurrentClothes.GetComponent<ClothesID>().SetToState(ClothesID.StateType.STAND);
            else if (CurrentStance == StanceType.SITTING)
                CurrentClothes.GetComponent<ClothesID>().SetToState(ClothesID.StateType.SIT);
            else if (CurrentStance == StanceType.SLEEPING)
                CurrentClothes.GetComponent<ClothesID>().SetToState(ClothesID.StateType.SLEEP);
        }

        /// <summary>
        /// The scale goes back to 1 after folding, undoing any MOM or teen sizing from
        /// ChangeClothes. The fall starts from the character's current height.
        /// </summary>
        private void DescartClothes(Transform RemoveClothes)
        {
            RemoveClothes.SetParent(RemoveClothes.GetComponent<ObjectController>().SetDefaultParent);
            ClothesID cID = RemoveClothes.GetComponent<ClothesID>();
            cID.SetToState(ClothesID.StateType.FOLDED);
            RemoveClothes.localScale = new Vector3(1f, 1f, 1f);
            StartCoroutine(cID.FalltoFeet(transform.position.y, PositionToFall(RemoveClothes)));
            SortingLayer.Instance.CalculateSortingLayerAndNr(RemoveClothes, true, RemoveClothes.GetComponent<ObjectController>().OriginalSortingLayer);

        }

        /// <summary>
        /// When he get's out fall to the correct height
        /// </summary>
        private float PositionToFall(Transform RemoveClothes)
        {
            // Only a sitting character looks below the item. It casts down on the
            // StayColliderLayer and returns the y of the first hit whose object has an
            // EdgeCollider2D. If none is found the editor is paused with Debug.Break, and the
            // bottom of the character sprite's bounds is used as in every other stance.
            if (CurrentStance == StanceType.SITTING)
            {
                RaycastHit2D[] hit = Physics2D.RaycastAll(RemoveClothes.position, Vector3.down, Mathf.Infinity, GameManager.Instance.StayColliderLayer);
                for (int i = 0; i < hit.Length; i++)
                {
                    print("hit name " + hit[i].collider.name);
                    if (hit[i].collider != null && hit[i].collider.transform.GetComponent<EdgeCollider2D>() != null)
                    {
                        Debug.DrawLine(hit[i].point, RemoveClothes.position + new Vector3(0f, 0f, 0f), Color.magenta, 1f);
                        return hit[i].collider.transform.position.y;
                    }
                }
                Debug.Break();
            }
            return CharSprite.GetComponent<SpriteRenderer>().bounds.min.y;
        }


        /// <summary>
        /// Helps you to find the dropzone with the correct Tag
        /// </summary>
        /// <param name="tagName">The Tag you want the zone from</param>
        private ZoneInfo FindDropZone(string tagName)
        {
            // Linear search in inspector order; the first zone with a matching tag wins and null
            // means no zone has it.
            foreach (ZoneInfo zone in DropZones)
            {
                if (zone.Zone.tag == tagName)
                {
                    return zone;
                }
            }
            return null;
        }

        /// <summary>
        /// Change's the sprite depending on the Char's current state, and makes the childs (clothes etc;) feat that child
        /// </summary>
        /// <param name="Stance">The Stance this Character is changing to</param>
        public void ChangeStateTo(CharController.StanceType Stance)
        {
            Transform currentClothes = null;
            // Stored before the sprite change so that ChangeClothes and PositionToFall, which read
            // CurrentStance, see the new stance.
            CurrentStance = Stance;

            // The outfit is read from child 0 of OutfitZone, the same slot ChangeClothes fills.
            if (OutfitZone.childCount > 0)
            {
                currentClothes = OutfitZone.GetChild(0);
            }

            if (Stance == StanceType.STANDING)
            {
                CharSprite.GetComponent<SpriteRenderer>().sprite = StandingSprite;

                if (currentClothes != null)
                    currentClothes.GetComponent<ClothesID>().SetToState(ClothesID.StateType.STAND);

                foreach (var zone in DropZones)
                {
                    // Only x and y are restored; each zone keeps its own z, which orders the items
                    // placed in it.
                    zone.Zone.localPosition = new Vector3(zone.defaultPos.x, zone.defaultPos.y, zone.Zone.localPosition.z);
                }

            }
            else if (Stance == StanceType.SITTING)
            {
                CharSprite.GetComponent<SpriteRenderer>().sprite = SittingSprite;

                if (currentClothes != null)
                    currentClothes.GetComponent<ClothesID>().SetToState(ClothesID.StateType.SIT);

                foreach (var zone in DropZones)
                {
                    zone.Zone.localPosition = new Vector3(zone.SitOffset.x, zone.SitOffset.y, zone.Zone.localPosition.z);
                }
            }
            else if (Stance == StanceType.SLEEPING)
            {
                // Sleeping only swaps the sprite and outfit state. It doesn't move the drop zones,
                // so they keep the positions of the stance before.
                CharSprite.GetComponent<SpriteRenderer>().sprite = SleepingSprite;

                if (currentClothes != null)
                    currentClothes.GetComponent<ClothesID>().SetToState(ClothesID.StateType.SLEEP);
            }
        }

        /// <summary>
        /// Hides the placeholder for items that you an't place on 1 spot on the character. This is to preview the hat etc; if there is none.
        /// </summary>
        /// <param name="obj">Incoming clothes id</param>
        private void HidePlaceholders(Transform obj)
        {
            ClothesID ID = obj.GetComponent<ClothesID>();
            // Walks only the direct children of the character, so hat, glasses and mouth zones are
            // found when they are placed right under it.
            foreach (Transform zone in transform)
            {
                if (zone.tag == "CharHats")
                {
                    if (zone.childCount > 0 && ID.HideHat)
                    {
                        // An item already in a zone the outfit hides is dropped to the floor and
                        // cleared from the GUI. The zone is then turned off so nothing can be
                        // placed there.
                        StartCoroutine(DropStuff(zone.GetChild(0)));
                        ShowInMenu(CharViewHat, null);
                    }

                    // Set on every outfit drop, so an outfit that doesn't hide the hat turns the
                    // hat zone back on.
                    zone.gameObject.SetActive(!ID.HideHat);
                }

                if (zone.tag == "CharGlasses")
                {
                    if (zone.childCount > 0 && ID.HideGlasses)
                    {
                        StartCoroutine(DropStuff(zone.GetChild(0)));
                        ShowInMenu(CharViewGlasses, null);
                    }
                    zone.gameObject.SetActive(!ID.HideGlasses);
                }

                if (zone.tag == "CharMouth")
                {
                    if (zone.childCount > 0 && ID.HideMouth)
                    {
                        StartCoroutine(DropStuff(zone.GetChild(0)));
                    }
                    zone.gameObject.SetActive(!ID.HideMouth);
                }
            }
        }

        /// <summary>
        /// When a level is loaded we see if there are some items allready in the index (dropzones) and do the orders for them.
        /// </summary>
        private void InitSetup()
        {
            // Only the first child of each zone is processed, matching the one-item-per-zone use
            // of GetChild(0) in the rest of the class.
            foreach (var zone in DropZones)
            {
                if (zone.Zone.childCount > 0)
                {
                    if (zone.Zone.tag == "CharHats")
                        HandeleCharHats(zone.Zone.GetChild(0));
                    else if (zone.Zone.tag == "CharGlasses")
                        HandeleCharGlasses(zone.Zone.GetChild(0));
                    else if (zone.Zone.tag == "CharHandL")
                        HandeleCharHandL(zone.Zone.GetChild(0));
                    else if (zone.Zone.tag == "CharHandR")
                        HandeleCharHandR(zone.Zone.GetChild(0));
                    else if (zone.Zone.tag == "CharIceCream")
                        HandeleCharIceCream(zone.Zone.GetChild(0));
                }
            }
        }
        /// <summary>
        /// True = starts the bubble when the char is underwater : False = stops the bubble and it's corresponding sounds.
        /// </summary>
        /// <param name="start">true or false</param>
        private void ScubaBubbles(bool start)
        {
            // Only an outfit whose ClothesID has ScobaGear set produces bubbles. Without one the
            // call returns at once and neither starts nor stops the particles.
            bool hasBubbles = false;


            if (OutfitZone.childCount > 0)
                hasBubbles = OutfitZone.GetChild(0).GetComponent<ClothesID>().ScobaGear;

            if (!hasBubbles)
                return;

            if (start && Scubabubbles != null)
            {
                // Starts the breathing sound with the particles; the stop branch only stops the
                // particles.
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Scuba Gear - Breathing");
                Scubabubbles.GetComponent<ParticleSystem>().Play();
            }
            else if (!start && Scubabubbles != null)
            {
                Scubabubbles.GetComponent<ParticleSystem>().Stop();
            }
        }

        /// <summary>
        /// Gets the childeren of the correct style Character from the GUI
        /// </summary>
        private void GetCharacterView()
        {
            // Looks up the UICharacter of the same CharType in the GUI list and caches its named
            // preview groups; if several match, the last one wins.
            UICharacter[] allCharacters = ContainerCharacters.GetComponent<CharacterList>().Characters;

            foreach (UICharacter character in allCharacters)
            {
                if (character.CharacterType == Character)
                {
                    CharViewHat = character.transform.Find("Hats");
                    CharViewGlasses = character.transform.Find("Glasess");
                    CharViewHandL = character.transform.Find("HandR");
                    CharViewHandR = character.transform.Find("HandL");
                    CharViewOutfit = character.transform.Find("Outfit");
                    CharViewIceCreamBox = character.transform.Find("IceCream");
                }
            }
        }
        /// <summary>
        /// Shows a placeholder in the GUI to show the object.
        /// </summary>
        /// <param name="container">The Character group that needs to be shown @Base of placeholders</param>
        /// <param name="obj">The obj that needs to be shown in this position (Contained as Child of container)</param>
        private void ShowInMenu(Transform container, Transform obj = null)
        {
            // With no object the name becomes "clearAll". The group is still cleared, and a child
            // of that name is shown if one exists.
            string objName = "clearAll";
            if (obj != null)
            {
                objName = obj.name;
                // Records this character as the item's last holder, and HideInMenu clears it.
                obj.GetComponent<ObjectController>().LastCharHeld = this.transform;
            }

            if (container != null)
            {
                // Only one preview per group is visible: all siblings are hidden before the
                // matching one is shown.
                foreach (Transform child in container)
                {
                    child.gameObject.SetActive(false);
                }

                // for objects with multiple designs
                if (objName == "Glass")
                {
                    // A "Glass" picks its preview by the animator's current state on layer 0. A
                    // state not listed keeps the plain name "Glass" for the lookup.
                    if (obj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Default"))
                    {
                        objName = "Glass-1";
                    }
                    else if (obj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("orange"))
                    {
                        objName = "Glass-2";
                    }
                    else if (obj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("yellow"))
                    {
                        objName = "Glass-3";
                    }
                    else if (obj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("water"))
                    {
                        objName = "Glass-4";
                    }
                }

                Transform search = container.Find(objName);
                if (search != null)
                {
                    search.gameObject.SetActive(true);
                }
                else
                {
                    print("Custom Error : " + objName + " not found in the Character " + container.name + " subgroup in GUI");
                }
            }
        }

        public void HideInMenu(Transform obj)
        {
            // Takes the GUI group from the tag of the item's current parent, so it must be called
            // while the item is still inside its drop zone. Outfits have no branch here and leave
            // their preview as it is.
            Transform Container = obj.parent;
            Transform CharView = null;
            obj.GetComponent<ObjectController>().LastCharHeld = null;
            if (Container.tag == "CharHats")
                CharView = CharViewHat;
            else if (Container.tag == "CharGlasses")
                CharView = CharViewGlasses;
            else if (Container.tag == "CharHandL")
                CharView = CharViewHandL;
            else if (Container.tag == "CharHandR")
                CharView = CharViewHandR;
            else if (Container.tag == "CharIceCream")
                CharView = CharViewIceCreamBox;

            if (CharView != null)
            {
                foreach (Transform child in CharView)
                {
                    child.gameObject.SetActive(false);
                }
            }

        }

        /// <summary>
        /// Moves the item into the current room's object container and lerps its y down to the
        /// character's base, given by the PolyColLowPoint offset. The item's own low point is
        /// subtracted so its bottom lands there. With counter rising by 0.2 a frame it takes about
        /// five frames. While it runs, this character's scale is reset to 1 and its Rigidbody2D
        /// made kinematic.
        /// </summary>
        public IEnumerator DropStuff(Transform obj)
        {
            obj.SetParent(GameManager.Instance.CurrentRoom.GetComponent<BgProperties>().ObjectsContainer);

            float from = obj.position.y;
            float to = transform.position.y + OC.PolyColLowPoint;
            transform.localScale = new Vector3(1, 1, 1);

            float counter = 0;
            float speed = 0.2f;
            GetComponent<Rigidbody2D>().isKinematic = true;
            while (counter < 1)
            {
                counter += speed;
                obj.position = new Vector3(obj.position.x, Mathf.Lerp(from, to - obj.GetComponent<ObjectController>().PolyColLowPoint, counter));
                yield return null;
            }
            // Lower items draw in front: a target y of -2.5 gives -(RoundToInt(-251)) = 251.
            SortingLayer.Instance.SetSortingOrderTo(obj, -Mathf.RoundToInt((to) * 100 - 1));
        }

        /// <summary>
        /// Serializable so DropZones can be set in the inspector; defaultPos is internal, so it
        /// isn't saved there and gets filled in Start.
        /// </summary>
        [System.Serializable]
        public class ZoneInfo
        {
            public Transform Zone;
            /// <summary>
            /// The zone's local x and y while sitting; z is never taken from here.
            /// </summary>
            public Vector2 SitOffset;
            internal Vector3 defaultPos;
        }





    }
}
