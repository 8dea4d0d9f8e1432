/*
 * Switches the view between two cameras with an animated reveal, and recolours the character,
 * rings, glow and score displays to a chosen palette on each switch. SwitchCamera loads the
 * palette into the background slot of the incoming camera, activates and redraws that camera's
 * background, flips currentCamera and starts the Transition coroutine. Transition puts the
 * outgoing camera in front and grows a mask from the target's position until the mask reaches its
 * maximum size. It then turns off the outgoing camera and its background. Because currentCamera is
 * shared, a coroutine that sees it change mid-animation hides its mask and exits early.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraTransition : MonoBehaviour
{
    /// <summary>
    /// The camera being shown or revealed, 1 or 2. SwitchCamera treats any value other than 1 as 2.
    /// Each running Transition compares this field with its own target to detect a newer switch.
    /// </summary>
    public int currentCamera = 1;
    public Camera camera1;
    public Camera camera2;
    public GameObject camera1Mask;
    public GameObject camera2Mask;
    public GameObject camera1MaskOutline;
    public GameObject camera2MaskOutline;
    public CameraMaskSelector camera1MaskSelector;
    public CameraMaskSelector camera2MaskSelector;
    public GameObject target;
    public ColorMap colorMap;

    /// <summary>
    /// True while characterBase is white and false while it is black. Only ToggleCharacterBaseColor
    /// flips it, and Start paints the sprite black, which matches the false default.
    /// </summary>
    public bool characterBaseColorToggle = false;

    public SpriteRenderer characterBase;
    public SpriteRenderer characterColor1;
    public SpriteRenderer characterColor2;
    public GlowColorer glowColorer;
    public BeatRingVisualizer beatRingVisualizer;
    public AudioRingVisualizer audioRingVisualizer;

    public BackgroundDrawer backgroundDrawer1;
    public BackgroundDrawer backgroundDrawer2;
    public HealthEngine healthEngine;
    public ScoreEngine scoreEngine;
    public ChainEngine chainEngine;
    public SurvivalTime survivalTime;
    /// <summary>
    /// Mask growth per second for transition 0. The outline scale is the mask scale times
    /// t0OutlineScale, and growth stops once the mask's x scale reaches t0maxSize.
    /// </summary>
    public float transition0rate;
    public float t0OutlineScale;
    public float t0maxSize;

    /// <summary>
    /// Transition 1 grows at this rate per second. Its outline is larger by the fixed
    /// t1OutlineThickness on each axis rather than by a factor, and it spins at a speed drawn
    /// between the two rotation bounds.
    /// </summary>
    public float transition1rate;
    public float defaultTransition1rate;
    public float t1OutlineThickness;
    public float t1maxSize;
    public float t1minRotationRate;
    public float t1maxRotationRate;

    /// <summary>
    /// Transition 100 grows the mask and scales the outline the same way as transition 0, but with
    /// its own rate, outline factor and end size.
    /// </summary>
    public float transition100rate;
    public float t100OutlineScale;
    public float t100maxSize;

    /// <summary>
    /// Each SwitchCamera call sets this, and every running Transition reads it each frame. A new
    /// switch therefore also changes the speed of an older reveal until that reveal notices the
    /// switch and stops.
    /// </summary>
    public float transitionRateMultiplier;

    /// <summary>
    /// ColorMap fills its selections from palette 0 in Awake, which runs before any Start, so these
    /// reads get palette 0 and glow slot 1.
    /// </summary>
    void Start()
    {
        characterBase.color = Color.black;
        characterColor1.color = colorMap.GetSpriteColor(0);
        characterColor2.color = colorMap.GetSpriteColor(1);
        glowColorer.SetGlowColors(1);
        beatRingVisualizer.UpdateSpriteColors();
        audioRingVisualizer.UpdateSpriteColors();
    }


    void Update()
    {

    }

    /// <summary>
    /// The colour is chosen from the old flag value before the flag is inverted. A false flag gives
    /// white and then becomes true.
    /// </summary>
    public void ToggleCharacterBaseColor(){
        if (!characterBaseColorToggle){
          characterBase.color = Color.white;
        }
        else {
          characterBase.color = Color.black;
        }
        characterBaseColorToggle = !characterBaseColorToggle;
    }

    /// <summary>
    /// These overloads fill in any argument they omit: a black outline, background growth on and a
    /// rate multiplier of 1.
    /// </summary>
    public void SwitchCamera(int transition, int colorCode, Direction backgroundDirection)
    {
        SwitchCamera(transition, colorCode, backgroundDirection, true, true, 1F);
    }

    public void SwitchCamera(int transition, int colorCode, Direction backgroundDirection, float transitionRateMultiplierIn)
    {
        SwitchCamera(transition, colorCode, backgroundDirection, true, true, transitionRateMultiplierIn);
    }
    
    public void SwitchCamera(int transition, int colorCode, Direction backgroundDirection, bool outlineBlack, bool growBackground)
    {
        SwitchCamera(transition, colorCode, backgroundDirection, outlineBlack, growBackground, 1);
    }
    /// <summary>
    /// transition selects the animation: 0, 1 or 100, and any other value cuts instantly. colorCode
    /// indexes ColorMap's palette table, and the multiplier scales every speed in the animation.
    /// Example: from camera 1 with colorCode 3, palette 3 goes into background slot 2,
    /// backgroundDrawer2 is shown and redrawn, currentCamera becomes 2, and camera1's mask
    /// animates.
    /// </summary>
    public void SwitchCamera(int transition, int colorCode, Direction backgroundDirection, bool outlineBlack, bool growBackground, float transitionRateMultiplierIn)
    {

        Color outlineColor;
        if (outlineBlack)
        {
            outlineColor = Color.black;
        }
        else
        {
            outlineColor = Color.white;
        }
        // Every switch leaves the character base white; if it is already white, nothing changes.
        if (!characterBaseColorToggle){
            ToggleCharacterBaseColor();
        }

        transitionRateMultiplier = transitionRateMultiplierIn;
        if (currentCamera == 1)
        {
            // The palette has to be in slot 2 before the recolouring calls below, because they
            // read ColorMap's current selections.
            colorMap.SetBgColor(2, colorCode);
            characterColor1.color = colorMap.GetSpriteColor(0);
            characterColor2.color = colorMap.GetSpriteColor(1);
            glowColorer.SetGlowColors(2);
           
            beatRingVisualizer.UpdateSpriteColors();
            audioRingVisualizer.UpdateSpriteColors();
            healthEngine.SetHeartColors();
            scoreEngine.SetScoreColor();
            survivalTime.SetTimeColor();
            chainEngine.SetChainColor();

            // The incoming background is activated and redrawn before the reveal coroutine starts.
            backgroundDrawer2.gameObject.SetActive(true);
            backgroundDrawer2.SetBackground(0, backgroundDirection, growBackground);
            // Setting currentCamera before the coroutine starts makes any older Transition that is
            // still running see a mismatch on its next frame and abort.
            currentCamera = 2;
            // Passes the outgoing camera's own mask and selector, plus backgroundDrawer1 so it can
            // be switched off when the reveal ends.
            StartCoroutine(Transition(transition, camera1MaskSelector, camera1Mask, camera1MaskOutline, camera1, camera2, currentCamera, outlineColor, backgroundDrawer1));
        }
        else
        {
            // Mirrors the branch above with the slots, drawers and cameras swapped.
            colorMap.SetBgColor(1, colorCode);
            characterColor1.color = colorMap.GetSpriteColor(0);
            characterColor2.color = colorMap.GetSpriteColor(1);
            glowColorer.SetGlowColors(1);

            beatRingVisualizer.UpdateSpriteColors();
            audioRingVisualizer.UpdateSpriteColors();
            healthEngine.SetHeartColors();
            scoreEngine.SetScoreColor();
            survivalTime.SetTimeColor();
            chainEngine.SetChainColor();
            backgroundDrawer1.gameObject.SetActive(true);
            backgroundDrawer1.SetBackground(0, backgroundDirection, growBackground);
            currentCamera = 1;
            StartCoroutine(Transition(transition, camera2MaskSelector, camera2Mask, camera2MaskOutline, camera2, camera1, currentCamera, outlineColor, backgroundDrawer2));
        }

    }

    /// <summary>
    /// cameraNumber is the camera this reveal targets, and every loop checks it against
    /// currentCamera. An early abort hides only the mask and outline, so cameraFrom and
    /// backgroundFrom stay active. A transition value with no branch falls straight through to the
    /// cleanup in the same frame.
    /// </summary>
    IEnumerator Transition(int transition, CameraMaskSelector maskSelector, GameObject mask, GameObject maskOutline, Camera cameraFrom, Camera cameraTo, int cameraNumber, Color outlineColor, BackgroundDrawer backgroundFrom)
    {
        cameraTo.gameObject.SetActive(true);
        // Unity renders higher depth later, so the outgoing camera draws over the incoming one
        // while the mask grows.
        cameraFrom.depth = (float)1;
        cameraTo.depth = (float)0;

        mask.SetActive(true);
        maskOutline.SetActive(true);

        maskSelector.SetMaskOutlineColor(outlineColor);

        if (transition == 0)
        {
            maskSelector.changeMask(1);
            // The target's world x and y become the local position of the mask and outline, and
            // each keeps its own z.
            mask.transform.localPosition = new Vector3(target.transform.position.x, target.transform.position.y, mask.transform.localPosition.z);
            maskOutline.transform.localPosition = new Vector3(target.transform.position.x, target.transform.position.y, maskOutline.transform.localPosition.z);

            float scaleMultiplierX = (float)0;
            float scaleMultiplierY = (float)0;
            float scaleMultiplierZ = (float)1;
            mask.transform.localScale = new Vector3(scaleMultiplierX, scaleMultiplierY, scaleMultiplierZ);
            maskOutline.transform.localScale = new Vector3(scaleMultiplierX * t0OutlineScale, scaleMultiplierY * t0OutlineScale, scaleMultiplierZ);


            // Example: rate 2, multiplier 1 and 60 frames per second add about 0.033 per frame, so
            // a t0maxSize of 4 is reached after about 120 frames, roughly two seconds.
            while (scaleMultiplierX < t0maxSize)
            {
                if (cameraNumber != currentCamera)
                {
                    mask.SetActive(false);
                    maskOutline.SetActive(false);

                    yield break;
                }

                scaleMultiplierX += transition0rate * Time.deltaTime * transitionRateMultiplier;
                scaleMultiplierY += transition0rate * Time.deltaTime * transitionRateMultiplier;

                mask.transform.localScale = new Vector3(scaleMultiplierX, scaleMultiplierY, scaleMultiplierZ);
                maskOutline.transform.localScale = new Vector3(scaleMultiplierX * t0OutlineScale, scaleMultiplierY * t0OutlineScale, scaleMultiplierZ);
                // The coroutine yields only while the scale is below the maximum, so the frame
                // that reaches it goes straight to the cleanup without waiting another frame.
                if (scaleMultiplierX < t0maxSize)
                {
                    yield return null;
                }
            }
        }
        else if (transition == 1)
        {
            maskSelector.changeMask(0);
            mask.transform.localPosition = new Vector3(target.transform.position.x, target.transform.position.y, mask.transform.localPosition.z);
            maskOutline.transform.localPosition = new Vector3(target.transform.position.x, target.transform.position.y, maskOutline.transform.localPosition.z);

            // The rotation is reset and then set to a random z angle from 0 to 360 degrees. The
            // outline copies it, so both start aligned.
            mask.transform.rotation = Quaternion.identity;
            mask.transform.Rotate(new Vector3(0, 0, 1) * Random.Range(0f, 360f));
            maskOutline.transform.rotation = mask.transform.rotation;
            // Half the time the speed drawn from the range is negated, which gives a random spin
            // direction.
            float rotationRate = Random.Range(t1minRotationRate, t1maxRotationRate);
            if (Random.value > 0.5f)
            {
                rotationRate = -rotationRate;
            }
            float scaleMultiplierX = (float)0;
            float scaleMultiplierY = (float)0;
            float scaleMultiplierZ = (float)1;
            mask.transform.localScale = new Vector3(scaleMultiplierX, scaleMultiplierY, scaleMultiplierZ);
            maskOutline.transform.localScale = new Vector3(scaleMultiplierX + t1OutlineThickness, scaleMultiplierY + t1OutlineThickness, scaleMultiplierZ);


            // This loop tests the y scale, but x and y grow by equal amounts, so it ends on the
            // same frame a test on x would.
            while (scaleMultiplierY < t1maxSize)
            {
                if (cameraNumber != currentCamera)
                {
                    mask.SetActive(false);
                    maskOutline.SetActive(false);
                    yield break;
                }

                scaleMultiplierX += transition1rate * Time.deltaTime * transitionRateMultiplier;
                scaleMultiplierY += transition1rate * Time.deltaTime * transitionRateMultiplier;
                mask.transform.localScale = new Vector3(scaleMultiplierX, scaleMultiplierY, scaleMultiplierZ);
                maskOutline.transform.localScale = new Vector3(scaleMultiplierX + t1OutlineThickness, scaleMultiplierY + t1OutlineThickness, scaleMultiplierZ);
                // The angle advances by rate times frame time, scaled by the shared multiplier,
                // and the outline copies the mask's rotation every frame.
                mask.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * rotationRate * transitionRateMultiplier);
                maskOutline.transform.rotation = mask.transform.rotation;
                if (scaleMultiplierY < t1maxSize)
                {
                    yield return null;
                }
            }
        }
        else if (transition == 100)
        {
            maskSelector.changeMask(1);
            mask.transform.localPosition = new Vector3(target.transform.position.x, target.transform.position.y, mask.transform.localPosition.z);
            maskOutline.transform.localPosition = new Vector3(target.transform.position.x, target.transform.position.y, maskOutline.transform.localPosition.z);

            float scaleMultiplierX = (float)0;
            float scaleMultiplierY = (float)0;
            float scaleMultiplierZ = (float)1;
            mask.transform.localScale = new Vector3(scaleMultiplierX, scaleMultiplierY, scaleMultiplierZ);
            maskOutline.transform.localScale = new Vector3(scaleMultiplierX * t100OutlineScale, scaleMultiplierY * t100OutlineScale, scaleMultiplierZ);


            while (scaleMultiplierX < t100maxSize)
            {
                if (cameraNumber != currentCamera)
                {
                    mask.SetActive(false);
                    maskOutline.SetActive(false);
                    yield break;
                }

                scaleMultiplierX += transition100rate * Time.deltaTime * transitionRateMultiplier;
                scaleMultiplierY += transition100rate * Time.deltaTime * transitionRateMultiplier;

                mask.transform.localScale = new Vector3(scaleMultiplierX, scaleMultiplierY, scaleMultiplierZ);
                maskOutline.transform.localScale = new Vector3(scaleMultiplierX * t100OutlineScale, scaleMultiplierY * t100OutlineScale, scaleMultiplierZ);
                if (scaleMultiplierX < t100maxSize)
                {
                    yield return null;
                }
            }
        }

        // Reached when growth completes or the transition code is unknown. It hides the mask and
        // outline and turns off the outgoing background and camera.
        mask.SetActive(false);
        maskOutline.SetActive(false);

        backgroundFrom.gameObject.SetActive(false);
        cameraFrom.gameObject.SetActive(false);
    }
}
