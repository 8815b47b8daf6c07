/*
 * A draggable piece the player drops onto the board to place a blade. Each slicer starts with two
 * different random directions and a matching sprite and rotation; if rotatable, a quick tap turns
 * it 90 degrees and advances both directions. Dragging lifts it above the finger; releasing where
 * GameController allows fires a Blade with the two directions and starts a shrink-and-destroy
 * animation, otherwise it snaps back. AlwaysRotate and RotateNotAllow let callers force or forbid
 * rotation.
 */
using System.Collections.Generic;
using UnityEngine;

public class Slicer : MonoBehaviour {


	[SerializeField]
    private int _cost = 0;

    [SerializeField]
    private string _uniqueId;

    public int Cost
    {
        get { return this._cost; }
    }

    public string UniqueId
    {
        get { return this._uniqueId; }
    }


    /// <summary>
    /// The two directions handed to the Blade; SetupRandom makes them distinct with aDir below
    /// bDir, and Tap advances both modulo 4.
    /// </summary>
    private Blade.Direction aDir;
    private Blade.Direction bDir;
    
    [SerializeField]
    private Material bladeMaterial;

    private bool rotateAllow = true;

    [SerializeField]
    private GameObject rotationGuide;

    [SerializeField]
    private List<Sprite> directionSprites;

    [SerializeField]
    private GameObject bladePrefab;

    public Sprite SlicerImage
    {
        get
        {
            if(_renderer == null)
            {
                _renderer = GetComponent<SpriteRenderer>();
            }

            return _renderer.sprite;
        }
    }
    
    SoundController placeSound;
    SoundController tapSound;
    
    private bool canRotate = false;
    private bool mustRotate = false;
    /// <summary>
    /// Degrees per second for the tap rotation, so a 90 degree turn takes a quarter second.
    /// </summary>
    private float rotSpeed = 360;

    /// <summary>
    /// A press shorter than this without movement counts as a tap; a longer press starts dragging.
    /// </summary>
    private float TAP_TIME = 0.2f;

    private float downTime;

    private SpriteRenderer _renderer;
    private Transform _transform;

    private bool _isDown;

    private bool isDown
    {
        get
        {
            return _isDown;
        }

        // Releasing either fires at the current spot and returns without clearing _isDown, after
        // which isFired makes Update and the mouse handlers ignore the slicer, or snaps it back to
        // its local origin. Every other assignment records the touch point and restores full
        // opacity.
        set
        {
            if (_isDown && value == false)
            {
                if (GameController.Instance.CanPlaceBladeAt(_transform.position))
                {
                    Fire();
                    return;
                }
                else
                {
                    _transform.localPosition = new Vector2(0f, 0f);
                }
            }

            _isDown = value;
            touchPosition = GetMousePosition();

            Color c = _renderer.color;
            c.a = 1f;

            _renderer.color = c;
        }
    }

    bool isFired = false;
    bool isMoved = false;

    Vector3 touchPosition;
    float yOffset;
    bool isDestroy = false;
    float destroyTimer;
    float destScale;
    /// <summary>
    /// Degrees of tap rotation still to animate; Tap adds 90 only while 90 or less remain, so at
    /// most 180 can be pending.
    /// </summary>
    float rotationRemaining = 0;

    void Awake()
    {
        _transform = transform;
        _renderer = GetComponent<SpriteRenderer>();
        // Sounds are found by tag, so the scene must hold objects tagged placeSlicer and tapSlicer
        // that carry a SoundController.
        placeSound = GameObject.FindGameObjectWithTag("placeSlicer").GetComponent<SoundController>();
        tapSound = GameObject.FindGameObjectWithTag("tapSlicer").GetComponent<SoundController>();
    }


	// Use this for initialization
	void Start () {
		SetupRandom ();
	}

    Vector3 GetMousePosition()
    {
        Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        p.z = 0;

        return p;
    }

    void ZoomIn()
    {
        Vector3 scale = _transform.localScale;

        scale *= 1.1f;

        _transform.localScale = scale;
    }

    void ZoomOut()
    {
        Vector3 scale = _transform.localScale;

        scale /= 1.1f;

        _transform.localScale = scale;
        yOffset = 0;
    }
	
    // Update is called once per frame
	void Update () {
        // After firing, the slicer eases toward destScale for destroyTimer seconds, then destroys
        // itself.
        if (isDestroy)
        {
            if(destroyTimer <= 0f)
            {
                Destroy(gameObject);
            }

            Vector3 scale = new Vector3(destScale, destScale);

            _transform.localScale = Vector3.Lerp(_transform.localScale, scale, Time.deltaTime * 15f);
            destroyTimer -= Time.deltaTime;
        }

        if (isFired)
            return;

        if (isDown)
        {
            Vector3 p = GetMousePosition();

            p.y += yOffset;

            // While dragging, upward movement adds 60% of the gap to yOffset, capped at 2 units,
            // lifting the slicer above the touch point; downward movement never reduces it.
            if (isMoved)
            {
                float offset = p.y - _transform.position.y;

                if (offset > 0)
                {
                    yOffset += offset * 0.6f;
                }

                if (yOffset > 2f)
                    yOffset = 2f;

                _transform.position = p;
            }
            else
            {
                // Dragging starts once the pointer moves more than 0.5 units from the press point
                // or the press outlasts TAP_TIME; the slicer then turns semi-transparent, grows
                // 10% and hides the rotation guide.
                isMoved = (touchPosition - p).magnitude > 0.5f || downTime > TAP_TIME;

                //if movde, make transparent
                if (isMoved)
                {
                    Color c = _renderer.color;
                    c.a = 0.6f;

                    _renderer.color = c;

                    ZoomIn();
                    rotationGuide.SetActive(false);
                }
            }
        }

        // Consumes rotSpeed × deltaTime degrees per frame and trims the last step so the total
        // equals what Tap queued; e.g. 10 left with a 12 step rotates exactly 10.
        if (rotationRemaining > 0) {
            float m = Time.deltaTime * rotSpeed;
            rotationRemaining -= m;
            if (rotationRemaining < 0) {
                rotationRemaining += m;
                m = rotationRemaining;
                rotationRemaining = 0;
            }
            _transform.Rotate (0, 0, -m);
        }

        // Accrues every frame and is zeroed on press, so it measures how long the current press
        // has lasted.
        downTime += Time.deltaTime;
    }

    void OnMouseDown() {
        // Presses are ignored after firing or while GameController blocks touch, as Perfect does
        // while the board scales.
        if (isFired || !GameController.Instance.canTouch) {
            return;
        }
        downTime = 0;

        isDown = true;
        isMoved = false;
        yOffset = 0;
    }

    void OnMouseUp() {
        if (isFired) {
            return;
        }
        isDown = false;

        rotationGuide.SetActive (canRotate);

        // A drag undoes ZoomIn's 10% growth, and ZoomOut also clears the lift.
        if (isMoved)
        {
            ZoomOut();
        }

        if (!isMoved && downTime < TAP_TIME) {
            Tap ();
        }
        
    }

    void Tap() {
        if (canRotate) {
            if (rotationRemaining > 90f) {
                return;
            }

            tapSound.Play();
            rotationRemaining += 90;
            // Each tap shifts both directions one step, wrapping 3 back to 0, in step with the 90
            // degree visual turn.
            aDir = (Blade.Direction)(((int)aDir + 1) % 4);
            bDir = (Blade.Direction)(((int)bDir + 1) % 4);

        }
    }

    void Fire() {
        placeSound.Play();
        Debug.Log ("Fired");
        isFired = true;

        GameObject blade = Instantiate (bladePrefab);

        blade.transform.parent = GameController.Instance.rawObjectHolder;
        blade.transform.position = Vector3.zero;

        // Moves the slicer's parent object under the new blade.
        _transform.parent.parent = blade.transform;
        Destroy(rotationGuide);

        // The slicer's position is passed as all three points.
        blade.GetComponent<Blade> ().Fire (_transform.position,_transform.position,_transform.position,
            this.aDir, bDir,bladeMaterial);
        destroyTimer = 1f;
        isDestroy = true;
        // Shrink target is two thirds of the current scale, approached by the lerp in Update
        // during the one-second timer.
        destScale = _transform.localScale.x/1.5f;
    }

    void SetupRandom()
    {
        aDir = (Blade.Direction)Random.Range(0, 4);
        bDir = (Blade.Direction)Random.Range(0, 4);

        // Rerolls until the directions differ, then orders them so aDir is the smaller, giving one
        // of six unordered pairs.
        while (aDir == bDir)
        {
            bDir = (Blade.Direction)Random.Range(0, 4);
        }

        if (aDir > bDir)
        {
            Blade.Direction temp = aDir;
            aDir = bDir;
            bDir = temp;
        }

        int spIndex = 0;
        int rot = 0;

        // Pairs two apart are straight and use sprite 0, turned 90 only when aDir is 0; adjacent
        // pairs use corner sprite 1, turned -90 per aDir step, e.g. (1,2) gives -90, while (0,3)
        // is set to -270 so the corner spans 3 and 0.
        if (Mathf.Abs((int)aDir - (int)bDir) == 2)
        {
            if ((int)aDir == 0)
                rot = 90;
        }
        else
        {
            spIndex = 1;
            rot = -90 * (int)aDir;

            if((int)aDir == 0 && (int)bDir > 1)
            {
                rot = -270;
            }
        }

        _renderer.sprite = directionSprites[spIndex];
        _transform.Rotate(new Vector3(0,0,rot));

        // A coin flip when rotation is allowed, and always true when AlwaysRotate set mustRotate
        // before Start ran.
        canRotate = ((Random.Range(0, 2) == 1) && rotateAllow) || mustRotate;
        rotationGuide.SetActive(canRotate);
    }

    public void RotateNotAllow()
    {
        // Also clears rotateAllow so SetupRandom cannot enable rotation by chance afterwards.
        canRotate = false;
        rotateAllow = false;
        rotationGuide.SetActive(false);
    }

    public void AlwaysRotate()
    {
        canRotate = true;
        mustRotate = true;
        rotateAllow = true;

        rotationGuide.SetActive(true);
    }
}
