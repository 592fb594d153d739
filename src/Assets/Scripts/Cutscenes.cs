/*
 * Plays the current chapter's cutscene as a sequence of frames, each showing a sprite and typing
 * its text letter by letter, then switches the game state to inGameVn. init reads the current
 * chapter from save data and starts the first frame, and showFrame advances to the next frame or
 * ends the cutscene. Update drives the letter timer, the frame timer, the black fade for blurred
 * frames and the tap counter for skipping. showFrame and Update share the flags showingFrame,
 * writingText and showingDiffuse, which decide what runs each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Cutscenes : MonoBehaviour
{
    public GameObject cnv;
    private string allText = "";
    private int indexFrame = -1;
    private List<Frame> listFrames;
    private float totalTime;
    private int cantTouchSkip = 0;
    private bool showingFrame;

    private bool writingText;
    private float timePassed;
    private float timePassedFrame;
    private float durationFrame;
    private float timePerLetter;
    private int countLetters;
    private int maxLetters;
    
    private bool showingDiffuse;
    private float timePerDiffuse = 0.1f;
    
    private Sprite frameSprite;
    
    private float diffuseMidDuration;
    private float diffuseMaxDuration;
    private float countDiffuse;
    private float countDiffuseMin = 1;
    private bool boolDiffuse;
    private float timePassedDiffuse;

    // Start is called before the first frame update
    void Start()
    {
        init();
    
    }
    void init()
    {
        cnv.transform.Find("btnSkip").gameObject.SetActive(false);
        string currentChapter = Utils.getSaveDataCode("currentChapter") != null?Utils.getSaveDataCode("currentChapter"):"";
        string currentScene = Utils.getSaveDataCode("currentScene") != null?Utils.getSaveDataCode("currentScene"):"";
        Debug.Log("Current Chapter "+currentChapter);
        ChapterData chapterData = Utils.getChapter(currentChapter + "Data");
        if(chapterData.getCutscene() != null)
        {
            Debug.Log("cutscene ");
            Cutscene cutscene = chapterData.getCutscene();
            listFrames = cutscene.list_Frames;
            // With no cutscene or no frames nothing is played, and the state only changes once the
            // player taps through the skip counter.
            if(listFrames.Count > 0)
            {
                showFrame();
            }
        }
    }
    private void showFrame()
    {
        // indexFrame starts at -1, so the first call shows frame 0.
        indexFrame++;
        if(listFrames.Count > indexFrame)
        {
            Frame frame = listFrames[indexFrame];
            durationFrame = frame.duration;
            if(frame.text != null && frame.text.Length > 0)
            {
                writingText = true;
                // The letters share the frame duration evenly; a 3 second frame with 30 characters
                // reveals one letter every 0.1 s.
                timePerLetter = frame.duration/frame.text.Length;
                maxLetters = frame.text.Length;
                allText = frame.text;
                countLetters = 0;
            }else
            {
                cnv.transform.Find("txtMessage").GetComponent<Text>().text = "";
                writingText = false;
            }
            // Blurred frames keep the sprite aside and let Update swap it in behind a fade to
            // black; other frames show the sprite at once and start the frame timer.
            showingDiffuse = frame.boolBlur;
            //Show Diffuse
            if(frame.boolBlur)
            {
                countDiffuse = 0f;
                frameSprite = frame.sprite;
            }else
            {
                showingFrame = true;
                frameSprite = null;
                
                cnv.transform.Find("ImgCutscene").GetComponent<Image>().sprite = frame.sprite;
            }
            
        }else
        {
            showingFrame = false;
            GameManager.sharedInstance.changeGameState(GameState.inGameVn);
        }
    }

    private void showDiffuse(float maxDuration)
    {
        cnv.transform.Find("ImgBlack").gameObject.SetActive(true);
        diffuseMidDuration = maxDuration/2f;
        diffuseMaxDuration = maxDuration;
        showingDiffuse = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(showingFrame)
        {
            timePassed+=Time.deltaTime;
            timePassedFrame+=Time.deltaTime;
            // countLetters starts at 0, so the first tick writes an empty string, and the length
            // check stops the reveal once the whole text is shown.
            if(writingText && timePassed > timePerLetter && allText != null && allText.Length >= countLetters)
            {
                timePassed = 0;
                cnv.transform.Find("txtMessage").GetComponent<Text>().text = allText.Substring(0,countLetters);
                Debug.Log("Letra"+allText.Substring(0,countLetters));
                countLetters++;
            }
            
            // Each frame stays on screen two seconds longer than its duration, counted only while
            // showingFrame is true.
            if(timePassedFrame >= (durationFrame + 2f))
            {
                timePassedFrame = 0;
                showFrame();
            }
        }
        
        if(showingDiffuse)
        {
            timePassedDiffuse+=Time.deltaTime;
            // Every 0.1 s the black overlay's alpha rises by 0.1 until it reaches 1, then falls by
            // 0.1 until it drops below 0, which ends the fade; the new sprite is swapped in and
            // the frame timer started on the first falling step, while the screen is fully black.
            if(timePassedDiffuse > timePerDiffuse)
            {
                float alpha = 0f;
                if(countDiffuse < 1)
                {
                    countDiffuse+=0.1f;
                    alpha = countDiffuse;
                    countDiffuseMin = 1f;
                }else
                {
                    if(countDiffuseMin == 1)
                    {
                        showingFrame = true;
                        cnv.transform.Find("ImgCutscene").GetComponent<Image>().sprite = frameSprite;
                    }
                    countDiffuseMin-=0.1f;
                    if(countDiffuseMin < 0)
                    {
                        countDiffuseMin = 0f;
                        showingDiffuse = false;
                    }
                    alpha = countDiffuseMin;
                    
                }
                //Change Alpha Image
                timePassedDiffuse = 0;
                cnv.transform.Find("ImgBlack").GetComponent<Image>().color = new Color(0f,0f,0f,alpha);
            }
        }
        
        // Taps are counted for the whole cutscene: the fourth reveals the skip button and the
        // seventh ends the cutscene.
        if(Input.GetMouseButtonDown(0))
        {
            cantTouchSkip++;
            if(cantTouchSkip > 3)
            {
                //aparecer btn skip
                cnv.transform.Find("btnSkip").gameObject.SetActive(true);
            }
            if(cantTouchSkip > 6)
            {
                showingFrame = false;
                GameManager.sharedInstance.changeGameState(GameState.inGameVn);
            }
        }
    }
    

    
}
