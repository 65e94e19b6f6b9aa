/*
 * Types a tutorial line into the Text on the same GameObject one character per frame, keeping its
 * rich-text tags balanced. SetDescription loads the line, strips each begin/end tag pair into
 * tagStrings with its plain-text positions, and turns typing on. Update then grows the visible
 * prefix each frame, and insertTag re-wraps it with the tags that have started. This goes on until
 * OnFinishTyping shows the whole line and raises OnCompleteControll.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class TutorialDescriptionComponent : MonoBehaviour
{
    Text mDescriptionText = null;
    string mDescription = null;
    int mDescriptionLength = 0;
    int mCurrentDescriptionIndex = 0;
    bool mIsRefreshDescription = false;
    public bool IsRefreshDescription { get { return mIsRefreshDescription; } }
    public System.Action OnCompleteControll = null;

    private class TagString
    {
        public int beginTagIndex = 0;
        public int beginTagIndexEnd = 0;
        public int endTagIndex = 0;
        public int endTagIndexEnd = 0;

        public string beginTag = string.Empty;
        public string endTag = string.Empty;

        /// <summary>
        /// Takes the first "&lt;...&gt;" as the begin tag, then the first "&lt;/...&gt;" in what is
        /// left as the end tag. A begin tag with no end tag is still removed, but false is
        /// returned.
        /// </summary>
        public bool parseTag(ref string valueOrigin)
        {
            bool lresult = true;

            if (parseTag(ref beginTagIndex, ref beginTagIndexEnd, ref valueOrigin, ref beginTag, "<")
                && parseTag(ref endTagIndex, ref endTagIndexEnd, ref valueOrigin, ref endTag, "</"))
            {


            }
            else
            {
                lresult = false;
            }

            return lresult;
        }

        private bool parseTag(ref int index, ref int indexEnd, ref string valueOrigin, ref string valueResult, string findKey)
        {
            bool lresult = false;
            if (String.IsNullOrEmpty(findKey) || String.IsNullOrEmpty(valueOrigin))
            {

            }
            else
            {
                index = valueOrigin.IndexOf(findKey, 0);

                if (index != -1)
                {
                    indexEnd = valueOrigin.IndexOf('>', index);

                    if (indexEnd != -1)
                    {
                        // Cuts the tag out so that later indices count plain text: "<b>Hi</b>"
                        // gives "<b>" at 0, then "</b>" at 2 in "Hi</b>".
                        valueResult = valueOrigin.Substring(index, indexEnd - index + 1);
                        valueOrigin = valueOrigin.Remove(index, indexEnd - index + 1);

                        lresult = true;
                    }
                }
            }

            return lresult;
        }
    }

    List<TagString> tagStrings = new List<TagString>();

    void Awake()
    {
        init();
    }

    void init()
    {
        mIsRefreshDescription = false;
        mDescriptionText = gameObject.GetComponent<Text>();
        mDescriptionText.text = string.Empty;
    }

    public void SetDescription(int itLocaleIndex)
    {
        // 번역을 지정하지 않았으면 영어로 처리
        itLocaleIndex = itLocaleIndex == 0 ? 1 : itLocaleIndex;
        mDescription = LocaleDataManager.Instance.GetFirstString(LOCALE_DATA.tutorial_dial_locale, itLocaleIndex);
        mDescriptionText.text = string.Empty;
        mCurrentDescriptionIndex = 0;
        mIsRefreshDescription = true;
        parseTag();
    }

    public void SetDescription(string iText)
    {
        mDescription = iText;
        mDescriptionText.text = string.Empty;
        mCurrentDescriptionIndex = 0;
        mIsRefreshDescription = true;
        parseTag();
    }

    /// <summary>
    /// Strips pairs left to right until one fails or no '&lt;' remains. For example,
    /// "&lt;b&gt;Hi&lt;/b&gt; there &lt;i&gt;x&lt;/i&gt;" yields pairs (0,2) and (9,10) and leaves
    /// "Hi there x".
    /// </summary>
    void parseTag()
    {
        TagString test = null;
        bool isResult = true;
        tagStrings.Clear();

        do
        {
            test = new TagString();
            isResult = test.parseTag(ref mDescription);

            if (!isResult)
                break;

            tagStrings.Add(test);
        } while (isResult && mDescription.IndexOf('<') != -1);
    }

    void showDescription()
    {
        // Adds one more character per frame, and reaching the length hands over to OnFinishTyping,
        // so an empty line finishes on the first frame.
        mCurrentDescriptionIndex++;

        if (mCurrentDescriptionIndex < mDescription.Length)
        {
            mDescriptionText.text = mDescription.Substring(0, mCurrentDescriptionIndex);
            insertTag();
        }
        else
        {
            OnFinishTyping();
        }
    }

    public void OnFinishTyping()
    {
        mDescriptionText.text = mDescription;
        mIsRefreshDescription = false;
        if (this.OnCompleteControll != null) OnCompleteControll();
        // With the cursor at the length, insertTag closes every started pair at its own end index.
        mCurrentDescriptionIndex = mDescription.Length;
        insertTag();
    }

    /// <summary>
    /// Goes from the last pair to the first so inserts don't shift earlier indices. Pairs that have
    /// not started are skipped, and a pair still being typed is closed at the cursor: bold "Hi" at
    /// cursor 1 turns "H" into "H&lt;/b&gt;", then "&lt;b&gt;H&lt;/b&gt;".
    /// </summary>
    public void insertTag()
    {
        for (int i = tagStrings.Count - 1; i >= 0; i--)
        {
            if (mCurrentDescriptionIndex < tagStrings[i].beginTagIndex)
                continue;

            if (mCurrentDescriptionIndex < tagStrings[i].endTagIndex)
            {
                mDescriptionText.text = mDescriptionText.text.Insert(mCurrentDescriptionIndex, tagStrings[i].endTag);
            }
            else
            {
                mDescriptionText.text = mDescriptionText.text.Insert(tagStrings[i].endTagIndex, tagStrings[i].endTag);
            }

            mDescriptionText.text = mDescriptionText.text.Insert(tagStrings[i].beginTagIndex, tagStrings[i].beginTag);
        }
    }

    void Update()
    {
        if (mIsRefreshDescription)
        {
            showDescription();
        }
    }
}
