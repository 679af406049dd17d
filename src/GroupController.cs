/*
 * Shows and hides groups of UI images and texts, either by sliding the images between resting and
 * off-screen positions or by fading alpha. The controller stores itself in a static field at Start
 * and measures the canvas against two anchor images. One frame later it records each group's
 * resting positions, settles which groups start active, and precomputes off-screen positions.
 * GroupOn/GroupOff flip the group's membership in activeGroups at once and start one coroutine per
 * group. A request made while that group is still animating is queued and replayed, eight times
 * faster, when the animation ends.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GroupLayout {
    public string groupName;
    public Image[] images;
    public Text[] texts;
    /// <summary>
    /// Set by the controller only when it replays a queued request, and cleared when an animation
    /// ends with nothing queued; while set, progress grows eight times faster.
    /// </summary>
    [HideInInspector]
    public bool rushLerp;
    /// <summary>
    /// Progress per second of an animation: at 6 a normal run takes 1/6 s (about 0.17 s) and a
    /// rushed one 1/48 s; at 60 or more every animation completes on its first frame.
    /// </summary>
    public float lerpMultiplier = 6f;
    /// <summary>
    /// Filled by Initialize with only those images that carry a Button component.
    /// </summary>
    [HideInInspector]
    public Button[] buttons;
    /// <summary>
    /// Positions of the images at setup time; slides always end here when showing the group.
    /// </summary>
    [HideInInspector]
    public Vector3[] onScreenLocations;
    /// <summary>
    /// Sized by Initialize but filled by the controller only for groups with a slide direction;
    /// with none they stay zero vectors and are never read.
    /// </summary>
    [HideInInspector]
    public Vector3[] offScreenLocations;
    /// <summary>
    /// Target alpha per image for fades, indexed like images, so when not empty it needs at least
    /// one entry per image; empty means full alpha 1.
    /// </summary>
    public float[] maxAplha;
    /// <summary>
    /// none selects fading; any other value selects sliding, with the off-screen position lying
    /// that way from the resting one.
    /// </summary>
    public LerpDirection lerpDirection;

    public enum LerpDirection{
        none,
        up,
        right,
        down,
        left
    }

    /// <summary>
    /// Captures current positions as on-screen positions, so it must run after layout has placed
    /// the images. Button interactability starts out matching whether its image is enabled.
    /// </summary>
    public void Initialize() {
        List<Button> allButtons = new List<Button>();     
        onScreenLocations = new Vector3[images.Length];
        offScreenLocations = new Vector3[images.Length];
        for (int i = 0; i < images.Length; i++) {
            onScreenLocations[i] = images[i].transform.position;
            Button btn = images[i].gameObject.GetComponent<Button>();
            if(btn != null){
                allButtons.Add(btn);
                if(images[i].enabled){
                    btn.interactable = true;
                } else {
                    btn.interactable = false;
                }
            }
        }
        buttons = allButtons.ToArray();
    }

    /// <summary>
    /// Forward to the controller through its static field, which is only set once the controller's
    /// Start has run.
    /// </summary>
    public void GroupOn() {
        GroupController.gcs.GroupOn(this);
    }

    public void GroupOff() {
        GroupController.gcs.GroupOff(this);
    }
}

/// <summary>
/// Owns the show/hide state of every group and runs the animations; the three lists below together
/// decide whether a request animates now or waits.
/// </summary>
public class GroupController : MonoBehaviour {
    /// <summary>
    /// Set in Start; GroupLayout.GroupOn/GroupOff go through it.
    /// </summary>
    public static GroupController gcs;
    public GroupLayout[] allGroups;
    public Canvas theCanvas;
    public Image leftAnchor, rightAnchor;

    /// <summary>
    /// Groups whose target state is shown; updated when a request is accepted, not when its
    /// animation ends.
    /// </summary>
    private List<GroupLayout> activeGroups = new List<GroupLayout>();
    /// <summary>
    /// Groups with a running animation coroutine; a new request for one of these goes to
    /// queuedGroups instead.
    /// </summary>
    private List<GroupLayout> lerpingGroups = new List<GroupLayout>();
    /// <summary>
    /// May hold a group more than once; each entry replays one reversal after the current
    /// animation.
    /// </summary>
    private List<GroupLayout> queuedGroups = new List<GroupLayout>();
    private Vector3 canvasGlobalRatio;
    private Vector3 canvasSize;
    private Vector2 referenceResolution;
    private bool isInitialized = false;

    void Start () {
        gcs = this;
        canvasGlobalRatio = rightAnchor.transform.position - leftAnchor.transform.position;
        canvasSize = theCanvas.GetComponent<RectTransform>().sizeDelta;
        // World units per canvas unit on each axis. Example: anchors 10 world units apart
        // horizontally on a canvas 1920 wide give 10/1920; multiplying back by 1920 later gives
        // exactly 10, the anchors' horizontal distance.
        canvasGlobalRatio = new Vector3(canvasGlobalRatio.x / canvasSize.x, canvasGlobalRatio.y / canvasSize.y, 0);
        referenceResolution = theCanvas.GetComponent<CanvasScaler>().referenceResolution;
        InitializeCanvas();
        // Runs as a coroutine so group setup can wait a frame; animations requested before it
        // finishes wait on isInitialized.
        StartCoroutine(InitializeGroups());
    }

    private void InitializeCanvas() {
        LoadOnline.los.Initialize();
        SettingsMenu.sms.Initialize();
    }

    private IEnumerator InitializeGroups() {
        // Reading positions after the first frame has been laid out and rendered gives the
        // on-screen positions as displayed.
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < allGroups.Length; i++) {
            allGroups[i].Initialize();
            // A group starts active if its first image is enabled; a group with no images would
            // throw here.
            if (allGroups[i].images[0].enabled) {
                activeGroups.Add(allGroups[i]);
            }
        }

        for (int i = 0; i < allGroups.Length; i++) {
            // Fade groups are snapped to their start state: enabled images to full or maxAplha
            // alpha, disabled ones to alpha 0. Texts are left as they are.
            if (allGroups[i].lerpDirection == GroupLayout.LerpDirection.none) {
                for (int j = 0; j < allGroups[i].images.Length; j++) {
                    if (allGroups[i].images[j].enabled) {
                        if (allGroups[i].maxAplha.Length == 0) {
                            if (allGroups[i].images[j].color.a != 1) {
                                allGroups[i].images[j].color = new Color(allGroups[i].images[j].color.r, allGroups[i].images[j].color.g, allGroups[i].images[j].color.b, 1);
                            }
                        } else {
                            if (allGroups[i].images[j].color.a != allGroups[i].maxAplha[j]) {
                                allGroups[i].images[j].color = new Color(allGroups[i].images[j].color.r, allGroups[i].images[j].color.g, allGroups[i].images[j].color.b, allGroups[i].maxAplha[j]);
                            }
                        }
                    } else {
                        allGroups[i].images[j].color = new Color(allGroups[i].images[j].color.r, allGroups[i].images[j].color.g, allGroups[i].images[j].color.b, 0);
                    }
                }
            } else {
                for (int j = 0; j < allGroups[i].images.Length; j++) {
                    if (allGroups[i].lerpDirection == GroupLayout.LerpDirection.left) {
                        for (int k = 0; k < allGroups[i].images.Length; k++) {
                            // Offset equals canvas width times the ratio, i.e. the anchors'
                            // horizontal distance in world units, so with anchors spanning the
                            // canvas the image moves one canvas width to the left.
                            allGroups[i].offScreenLocations[k] = (allGroups[i].onScreenLocations[k] + (Vector3.left * (canvasSize.x * canvasGlobalRatio.x)));
                        }
                    } else if (allGroups[i].lerpDirection == GroupLayout.LerpDirection.up) {
                        for (int k = 0; k < allGroups[i].images.Length; k++) {
                            // The vertical offset is canvas height times ratio.y, which equals the
                            // anchors' vertical separation in world units.
                            allGroups[i].offScreenLocations[k] = (allGroups[i].onScreenLocations[k] + (Vector3.up * (canvasSize.y * canvasGlobalRatio.y)));
                        }
                    } else if (allGroups[i].lerpDirection == GroupLayout.LerpDirection.right) {
                        for (int k = 0; k < allGroups[i].images.Length; k++) {
                            allGroups[i].offScreenLocations[k] = (allGroups[i].onScreenLocations[k] + (Vector3.right * (canvasSize.x * canvasGlobalRatio.x)));
                        }
                    } else if (allGroups[i].lerpDirection == GroupLayout.LerpDirection.down) {
                        for (int k = 0; k < allGroups[i].images.Length; k++) {
                            allGroups[i].offScreenLocations[k] = (allGroups[i].onScreenLocations[k] + (Vector3.down * (canvasSize.y * canvasGlobalRatio.y)));
                        }
                    }
                }
            }
        }

        // Releases any animation coroutines that were started early and are waiting.
        isInitialized = true;
    }

    /// <summary>
    /// Ignored if the group is already active. Otherwise it starts a slide or fade, or queues the
    /// request if the group is still animating.
    /// </summary>
    public void GroupOn(GroupLayout group) {
        if (!activeGroups.Contains(group)) {
            if (group.lerpDirection != GroupLayout.LerpDirection.none) {
                if (lerpingGroups.Contains(group)) {
                    // Example: while a group slides in, GroupOff queues one entry and GroupOn
                    // another; the slide-in finishes, runs a rushed slide-out, then a rushed
                    // slide-in, ending shown as activeGroups says.
                    queuedGroups.Add(group);
                } else {
                    StartCoroutine(LerpGroupOn(group));
                }
            } else {
                if (lerpingGroups.Contains(group)) {
                    queuedGroups.Add(group);
                } else {
                    StartCoroutine(FadeGroupOn(group));
                }
            }
            activeGroups.Add(group);
        }
    }

    /// <summary>
    /// Same as GroupOn(GroupLayout) for allGroups[groupIndex]; an index out of range throws.
    /// </summary>
    public void GroupOn(int groupIndex) {
        if (!activeGroups.Contains(allGroups[groupIndex])) {
            if (allGroups[groupIndex].lerpDirection != GroupLayout.LerpDirection.none) {
                if (lerpingGroups.Contains(allGroups[groupIndex])) {
                    queuedGroups.Add(allGroups[groupIndex]);
                } else {
                    StartCoroutine(LerpGroupOn(allGroups[groupIndex]));
                }
            } else {
                if (lerpingGroups.Contains(allGroups[groupIndex])) {
                    queuedGroups.Add(allGroups[groupIndex]);
                } else {
                    StartCoroutine(FadeGroupOn(allGroups[groupIndex]));
                }
            }
            activeGroups.Add(allGroups[groupIndex]);
        }
    }

    /// <summary>
    /// Mirror of GroupOn: ignored unless active, and the group leaves activeGroups at once even if
    /// its animation is only queued.
    /// </summary>
    public void GroupOff(GroupLayout group) {
        if (activeGroups.Contains(group)) {
            if (group.lerpDirection != GroupLayout.LerpDirection.none) {
                if (lerpingGroups.Contains(group)) {
                    queuedGroups.Add(group);
                } else {
                    StartCoroutine(LerpGroupOff(group));
                }
            } else {
                if (lerpingGroups.Contains(group)) {
                    queuedGroups.Add(group);
                } else {
                    StartCoroutine(FadeGroupOff(group));
                }
            }
            activeGroups.Remove(group);
        }
    }

    /// <summary>
    /// Same as GroupOff(GroupLayout) for allGroups[groupIndex].
    /// </summary>
    public void GroupOff(int groupIndex) {
        if (activeGroups.Contains(allGroups[groupIndex])) {
            if (allGroups[groupIndex].lerpDirection != GroupLayout.LerpDirection.none) {
                if (lerpingGroups.Contains(allGroups[groupIndex])) {
                    queuedGroups.Add(allGroups[groupIndex]);
                } else {
                    StartCoroutine(LerpGroupOff(allGroups[groupIndex]));
                }
            } else {
                if (lerpingGroups.Contains(allGroups[groupIndex])) {
                    queuedGroups.Add(allGroups[groupIndex]);
                } else {
                    StartCoroutine(FadeGroupOff(allGroups[groupIndex]));
                }
            }
            activeGroups.Remove(allGroups[groupIndex]);
        }
    }

    private IEnumerator LerpGroupOn(GroupLayout group) {
        // Marks the group busy before waiting for initialization, so a request made meanwhile is
        // queued too.
        lerpingGroups.Add(group);
        while (!isInitialized) {
            yield return null;
        }
        // Elements are enabled before the slide so they are visible while moving in from off
        // screen.
        for (int i = 0; i < group.images.Length; i++) {
            group.images[i].enabled = true;
        }
        for (int i = 0; i < group.texts.Length; i++) {
            group.texts[i].enabled = true;
        }
        float lerpTimer = 0;
        while (lerpTimer < 1f) {
            if (group.rushLerp) {
                lerpTimer += Time.deltaTime * group.lerpMultiplier * 8;
            } else {
                lerpTimer += Time.deltaTime * group.lerpMultiplier;
            }
            // At 60 or more the timer jumps to 1, so the loop runs one frame and images land on
            // their resting positions.
            if (group.lerpMultiplier >= 60f) {
                lerpTimer = 1f;
            }
            for (int i = 0; i < group.images.Length; i++) {
                // Vector3.Lerp clamps the timer to 1, so overshooting on the last frame still
                // lands exactly on the resting position.
                group.images[i].transform.position = Vector3.Lerp(group.offScreenLocations[i], group.onScreenLocations[i], lerpTimer);
            }
            yield return null;
        }
        // Buttons become clickable only after the group has fully arrived.
        for (int i = 0; i < group.buttons.Length; i++) {
            group.buttons[i].interactable = true;
        }
        lerpingGroups.Remove(group);
        // The queued request is always the opposite of what just finished, so the reverse slide
        // runs, rushed.
        if (queuedGroups.Contains(group)) {
            queuedGroups.Remove(group);
            group.rushLerp = true;
            StartCoroutine(LerpGroupOff(group));
        } else {
            group.rushLerp = false;
        }
    }

    private IEnumerator LerpGroupOff(GroupLayout group) {
        lerpingGroups.Add(group);
        while (!isInitialized) {
            yield return null;
        }
        // Buttons are disabled first so nothing can be clicked while the group leaves.
        for (int i = 0; i < group.buttons.Length; i++) {
            group.buttons[i].interactable = false;
        }
        float lerpTimer = 0;
        while (lerpTimer < 1f) {
            if (group.rushLerp) {
                lerpTimer += Time.deltaTime * group.lerpMultiplier * 8;
            } else {
                lerpTimer += Time.deltaTime * group.lerpMultiplier;
            }
            if (group.lerpMultiplier >= 60f) {
                lerpTimer = 1f;
            }
            for (int i = 0; i < group.images.Length; i++) {
                group.images[i].transform.position = Vector3.Lerp(group.onScreenLocations[i], group.offScreenLocations[i], lerpTimer);
            }
            yield return null;
        }
        // Elements are hidden only after reaching off screen, so the exit stays visible.
        for (int i = 0; i < group.images.Length; i++) {
            group.images[i].enabled = false;
        }
        for (int i = 0; i < group.texts.Length; i++) {
            group.texts[i].enabled = false;
        }
        // Cleared before the queue check, so the reverse coroutine started below can register
        // itself as busy.
        lerpingGroups.Remove(group);
        if (queuedGroups.Contains(group)) {
            queuedGroups.Remove(group);
            group.rushLerp = true;
            StartCoroutine(LerpGroupOn(group));
        } else {
            group.rushLerp = false;
        }
    }

    private IEnumerator FadeGroupOn(GroupLayout group) {
        lerpingGroups.Add(group);
        while (!isInitialized) {
            yield return null;
        }
        for (int i = 0; i < group.images.Length; i++) {
            // Alpha is zeroed before enabling so the image never shows at full alpha for a frame.
            group.images[i].color = new Color(group.images[i].color.r, group.images[i].color.g, group.images[i].color.b, 0);
            group.images[i].enabled = true;
        }
        for (int i = 0; i < group.texts.Length; i++) {
            group.texts[i].enabled = true;
        }
        float lerpTimer = 0;
        // Without maxAplha every image fades to 1; with it each image fades to its own target,
        // read by image index.
        if (group.maxAplha.Length == 0) {
            while (lerpTimer < 1f) {
                if (group.rushLerp) {
                    lerpTimer += Time.deltaTime * group.lerpMultiplier * 8;
                } else {
                    lerpTimer += Time.deltaTime * group.lerpMultiplier;
                }
                if (group.lerpMultiplier >= 60f) {
                    lerpTimer = 1f;
                }
                for (int i = 0; i < group.images.Length; i++) {
                    group.images[i].color = new Color(group.images[i].color.r, group.images[i].color.g, group.images[i].color.b, Mathf.Lerp(0, 1f, lerpTimer));
                }
                for (int i = 0; i < group.texts.Length; i++) {
                    group.texts[i].color = new Color(group.texts[i].color.r, group.texts[i].color.g, group.texts[i].color.b, Mathf.Lerp(0, 1f, lerpTimer));
                }
                yield return null;
            }
        } else {
            while (lerpTimer < 1f) {
                if (group.rushLerp) {
                    lerpTimer += Time.deltaTime * group.lerpMultiplier * 8;
                } else {
                    lerpTimer += Time.deltaTime * group.lerpMultiplier;
                }
                if (group.lerpMultiplier >= 60f) {
                    lerpTimer = 1f;
                }
                for (int i = 0; i < group.images.Length; i++) {
                    group.images[i].color = new Color(group.images[i].color.r, group.images[i].color.g, group.images[i].color.b, Mathf.Lerp(0, group.maxAplha[i], lerpTimer));
                }
                for (int i = 0; i < group.texts.Length; i++) {
                    // Texts always fade to full alpha, whatever maxAplha holds.
                    group.texts[i].color = new Color(group.texts[i].color.r, group.texts[i].color.g, group.texts[i].color.b, Mathf.Lerp(0, 1f, lerpTimer));
                }
                yield return null;
            }
        }
        // Buttons become clickable only after the fade-in completes.
        for (int i = 0; i < group.buttons.Length; i++) {
            group.buttons[i].interactable = true;
        }
        lerpingGroups.Remove(group);
        if (queuedGroups.Contains(group)) {
            queuedGroups.Remove(group);
            group.rushLerp = true;
            StartCoroutine(FadeGroupOff(group));
        } else {
            group.rushLerp = false;
        }
    }

    private IEnumerator FadeGroupOff(GroupLayout group) {
        lerpingGroups.Add(group);
        while (!isInitialized) {
            yield return null;
        }
        // Buttons are disabled before fading out.
        for (int i = 0; i < group.buttons.Length; i++) {
            group.buttons[i].interactable = false;
        }
        float lerpTimer = 0;
        // Fades always start from 1 or maxAplha, not from the current alpha; queuing keeps a
        // fade-out from starting mid fade-in.
        if (group.maxAplha.Length == 0) {
            while (lerpTimer < 1f) {
                if (group.rushLerp) {
                    lerpTimer += Time.deltaTime * group.lerpMultiplier * 8;
                } else {
                    lerpTimer += Time.deltaTime * group.lerpMultiplier;
                }
                if (group.lerpMultiplier >= 60f) {
                    lerpTimer = 1f;
                }
                for (int i = 0; i < group.images.Length; i++) {
                    group.images[i].color = new Color(group.images[i].color.r, group.images[i].color.g, group.images[i].color.b, Mathf.Lerp(1f, 0, lerpTimer));
                }
                for (int i = 0; i < group.texts.Length; i++) {
                    group.texts[i].color = new Color(group.texts[i].color.r, group.texts[i].color.g, group.texts[i].color.b, Mathf.Lerp(1f, 0, lerpTimer));
                }
                yield return null;
            }
        } else {
            while (lerpTimer < 1f) {
                if (group.rushLerp) {
                    lerpTimer += Time.deltaTime * group.lerpMultiplier * 8;
                } else {
                    lerpTimer += Time.deltaTime * group.lerpMultiplier;
                }
                if (group.lerpMultiplier >= 60f) {
                    lerpTimer = 1f;
                }
                for (int i = 0; i < group.images.Length; i++) {
                    group.images[i].color = new Color(group.images[i].color.r, group.images[i].color.g, group.images[i].color.b, Mathf.Lerp(group.maxAplha[i], 0, lerpTimer));
                }
                for (int i = 0; i < group.texts.Length; i++) {
                    group.texts[i].color = new Color(group.texts[i].color.r, group.texts[i].color.g, group.texts[i].color.b, Mathf.Lerp(1f, 0, lerpTimer));
                }
                yield return null;
            }
        }
        // Disabling at alpha 0 hides the elements without a visible jump.
        for (int i = 0; i < group.images.Length; i++) {
            group.images[i].enabled = false;
        }
        for (int i = 0; i < group.texts.Length; i++) {
            group.texts[i].enabled = false;
        }
        lerpingGroups.Remove(group);
        // A queued request after a fade-out means show again, so a rushed fade-in follows.
        if (queuedGroups.Contains(group)) {
            queuedGroups.Remove(group);
            group.rushLerp = true;
            StartCoroutine(FadeGroupOn(group));
        } else {
            group.rushLerp = false;
        }
    }
}
