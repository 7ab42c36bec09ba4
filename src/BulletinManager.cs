/*
 * Fetches title news from PlayFab, keeps only items inside their publish window that match the
 * app's version filter, and pages through them in the bulletin menu. A fetch starts by itself when
 * the Menu or NewsBuilder scene loads, at most once every two hours, or by hand from a button;
 * only the manual path shows the busy screen and error prompts. RenderPacket draws each packet,
 * resets the expand state and reuses a pool of subcontent objects. Scrolling the subcontent past a
 * threshold starts a coroutine that grows or shrinks the content panel and fades the feature image
 * and hood. The OK button moves to the next packet and closes the menu after the last one.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System.Collections;
using System;

public class BulletinManager : MonoBehaviour
{
    /// <summary>
    /// Passing news keyed by the PlayFab publish timestamp. Pages are read by position with
    /// ElementAt, and Add throws if two items share a timestamp.
    /// </summary>
    private Dictionary<DateTime, NewsPacket> newsPackets = new Dictionary<DateTime, NewsPacket>();
    /// <summary>
    /// The packet on screen; OnScroll and OnInfoButtonPressed read its expand and link settings.
    /// </summary>
    private NewsPacket currentNewsPacket;
    /// <summary>
    /// Position of the shown page in newsPackets; RequestNews and test renders reset it to 0.
    /// </summary>
    private int currentPacketIndex = 0;

    [Header("Buttons")]
    public Button skipButton;
    public Button infoButton;
    public Button okButton;

    [Header("Main Labels")]
    public Text titleLabel;
    public Text subtitleLabel;
    public Text timeLabel;

    [Header("Feature Image")]
    public Image featureImage;

    [Header("Background")]
    public Image backgroundImage;
    public Image contentPanelImage;

    [Header("Hood")]
    public Image hoodImage;
    public RectTransform hoodRect;

    [Header("SubContent")]
    public RectTransform contentPanelRoot;
    public RectTransform subContentRoot;
    public List<SubcontentRenderer> pooledSubContents = new List<SubcontentRenderer>();
    public GameObject subcontentTemplate;

    public ScrollRect scroller;

    [Header("Info Redirect")]
    private string redirectLink = string.Empty;

    public static BulletinManager Instance { get; private set; }
    private const string lastFetchKey = "LastBulletinFetch";
    /// <summary>
    /// Minimum hours between automatic fetches; manual requests ignore it.
    /// </summary>
    private readonly double fetchFrequencyHours = 2.0f;

    /// <summary>
    /// Collapsed anchorMax of the content panel as set by the current packet; the collapse
    /// animation lerps back to it.
    /// </summary>
    private Vector2 curContentPanelHeight = Vector2.zero;
    /// <summary>
    /// Content panel anchorMax when expanded: full width, with the top edge at 88% of the parent's
    /// height.
    /// </summary>
    private Vector2 targetExpansion = new Vector2(1, 0.88f);
    /// <summary>
    /// True while the expand/collapse coroutine runs, so OnScroll does not restart it in the middle
    /// of an animation.
    /// </summary>
    private bool isExpanding = false;
    private ContentMode contentMode;
    /// <summary>
    /// Fade targets for the feature image and hood; the coroutine changes only their alpha.
    /// </summary>
    private Color curFeatureImageColor = Color.white;
    private Color curHoodColor = Color.white;

    private enum ContentMode
    {
        Collapsed = 0,
        Expanded = 1
    }

    /// <summary>
    /// Keeps a single instance: a later copy destroys its whole GameObject and leaves Instance
    /// pointing at the first.
    /// </summary>
    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
        }
        else if(Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
    }

    /// <summary>
    /// OnDisable removes the same listeners, so a disabled bulletin neither handles buttons nor
    /// fetches on scene load.
    /// </summary>
    private void OnEnable()
    {
        okButton.onClick.AddListener(OnOkButtonPressed);
        skipButton.onClick.AddListener(OnSkipButtonPressed);
        infoButton.onClick.AddListener(OnInfoButtonPressed);

        scroller.onValueChanged.AddListener(OnScroll);

        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnDisable()
    {
        okButton.onClick.RemoveListener(OnOkButtonPressed);
        skipButton.onClick.RemoveListener(OnSkipButtonPressed);
        infoButton.onClick.RemoveListener(OnInfoButtonPressed);

        scroller.onValueChanged.RemoveListener(OnScroll);

        SceneManager.sceneLoaded -= OnSceneLoaded;
    }
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Automatic fetches happen only in these two scenes and only when IsFetchable allows. They
        // run as non-manual requests, so failures stay silent.
        if (scene.name == "Menu" || scene.name == "NewsBuilder")
        {
            if (IsFetchable) { RequestNews(false); }
        }
    }

    private void SaveLastFetch(DateTime t)
    {
        // Kept in PlayerPrefs so the two-hour gate survives restarts; IsFetchable reads it back
        // through TimeTools.
        PlayerPrefs.SetString(lastFetchKey, TimeTools.ConvertDateTimeToString(t));
    }

    /// <summary>
    /// True only when the player data exists, progress has reached
    /// GameSettings.allowEventAtProgress, and either nothing was ever saved or at least
    /// fetchFrequencyHours have passed. For example, a last fetch at 9:30 and a current time of
    /// 11:15 give 1.75 hours, so false; at 11:30 the result is 2.0, so true.
    /// </summary>
    private bool IsFetchable
    {
        get
        {
            bool canFetch = false;
            if (PlayerDataManager.Instance && PlayerDataManager.Instance.GetPlayerProgress() >= GameSettings.allowEventAtProgress)
            {
                if (!PlayerPrefs.HasKey(lastFetchKey)) { canFetch = true; }
                else
                {
                    DateTime lastTime = TimeTools.ConvertStringToDateTime(PlayerPrefs.GetString(lastFetchKey));
                    // Both times are local clock times, matching the DateTime.Now used when
                    // saving.
                    if ((DateTime.Now - lastTime).TotalHours >= fetchFrequencyHours) canFetch = true;
                }
            }
            else
            {
                canFetch = false;
            }

            return canFetch;
        }
    }

    /// <summary>
    /// Editor context-menu action that runs an automatic-style fetch and skips the IsFetchable
    /// check.
    /// </summary>
    [ContextMenu("Test Request")]
    public void TestRequest()
    {
        RequestNews(false);
    }

    /// <summary>
    /// Asks PlayFab for title news and hands the result to ShowNews. A manual request shows the
    /// busy screen and reports failures with a prompt. An automatic request fails silently and, on
    /// success, records the fetch time.
    /// </summary>
    public void RequestNews(bool isManualRequest)
    {
        if(PlayFabClientAPI.IsClientLoggedIn())
        {
            // Paging always starts from the first packet of the new result.
            currentPacketIndex = 0;
            if(isManualRequest) { BusyScreen.Instance.Show(); }
            PlayFabClientAPI.GetTitleNews(request: new GetTitleNewsRequest(),
                resultCallback: (result) =>
                {
                    // Only automatic fetches move the two-hour gate, so opening the bulletin by
                    // hand does not delay the next automatic check.
                    if (!isManualRequest) 
                    { 
                        SaveLastFetch(DateTime.Now); 
                    }
                    ShowNews(result, isManualRequest);
                }, errorCallback: (error) =>
                 {
                     if(isManualRequest) { ShowErrorAndQuit(error.ErrorMessage); }
                 });
        }
        else
        {
            if(isManualRequest) { ShowErrorAndQuit("Unable to fetch bulletin. Player not logged in."); }
        }
    }

    /// <summary>
    /// Rebuilds newsPackets from the result. Each item's body is parsed as JSON into a NewsPacket
    /// and kept only if the current UTC time is at or after the item's timestamp and before the
    /// timestamp plus the packet's days and hours. For example, days 1 and hours 6 show the item
    /// for 30 hours from its timestamp. Kept packets then pass through a version filter, and
    /// rejected ones are logged as warnings with the reason.
    /// </summary>
    private void ShowNews(GetTitleNewsResult news, bool? isManualRequest = false)
    {
        newsPackets = new Dictionary<DateTime, NewsPacket>();
        foreach(var item in news.News)
        {
            NewsPacket packet = JsonUtility.FromJson<NewsPacket>(item.Body);
            bool filterPass = false;
            string logResult = string.Empty;

            TimeSpan extension = new TimeSpan(packet.days, packet.hours, 0, 0);
            // A negative result means the publish time has not come yet; the second compare stays
            // negative while the window is still open.
            int result1 = DateTime.Compare(DateTime.UtcNow, item.Timestamp);
            int result2 = DateTime.Compare(DateTime.UtcNow, item.Timestamp.Add(extension));


            if (result1 >= 0)
            {
                if (result2 < 0)
                {
                    filterPass = true;
                }
                else
                {
                    filterPass = false;
                    logResult = string.Format("NewsPacket({0}): Has been retracted", item.Title);
                }
            }
            else
            {
                filterPass = false;
                logResult = string.Format("NewsPacket({0}): Published Date Not Met", item.Title);
            }

            // Special check
            if(packet.filterDelivery == VersionFilterType.TargetSpecificVersions && filterPass != false)
            {
                // In target mode, a packet that passed the date check is kept only if its include
                // list holds this build's versionCode. A packet that failed the date check never
                // enters this branch and keeps its date log message.
                filterPass = packet.includeVersion.Contains(GameSettings.versionCode);
                logResult = string.Format("NewsPacket({0}): Include {1}", item.Title, filterPass);
            }
            else if(packet.filterDelivery == VersionFilterType.ExcludeSpecificVersions)
            {
                // Exclude mode rejects only packets that passed the date check, dropping those
                // whose exclude list holds versionCode. Any other filter type leaves filterPass as
                // the date check set it.
                if (filterPass)
                {
                    filterPass = !packet.excludeVersion.Contains(GameSettings.versionCode);
                    logResult = string.Format("NewsPacket({0}): Exclude {1}", item.Title, !filterPass);
                }
            }

            if(filterPass) { newsPackets.Add(item.Timestamp, packet); }
            else
            {
                Debug.LogWarning(logResult);
            }
        }

        // The busy screen is hidden in both branches, including after automatic fetches where it
        // was never shown.
        if(newsPackets.Count > 0)
        {
            BusyScreen.Instance.Hide();
            RenderPacket(newsPackets.Values.ElementAt(currentPacketIndex), newsPackets.Keys.ElementAt(currentPacketIndex));
        }
        else
        {
            // The nullable flag is compared with true, so null counts as automatic. The empty-news
            // prompt appears only for manual requests, while the menu is hidden either way.
            if(isManualRequest == true) 
            {
                GenericPromptManager.Instance.ShowGenericPromptMenu(
                    new GenericPromptData(string.Empty,
                        Google2u.UIDB.Instance.GetRow(Google2u.UIDB.rowIds.NoNews).GetStringDataByIndex(GameManager.language),
                        _popUpColor: PopUpColor.TEAL));
            }

            BusyScreen.Instance.Hide();
            MenuEventManager.Instance.HideMenu("BulletinMenu", false);
        }
    }

    /// <summary>
    /// Fills every bulletin widget from one packet and shows the menu. A test call makes the packet
    /// the only page, timestamped now, so paging and scrolling work without a fetch, and uses text
    /// index 0. Otherwise GameManager.language picks the entry in the packet's localized lists.
    /// useEnglishOnly forces index 0 in both cases.
    /// </summary>
    public void RenderPacket(NewsPacket packet, DateTime? timestamp, bool? isTest = false)
    {
        int textIndex = 0;

        if(!isTest.Value)
        {
            textIndex = GameManager.language;
        }
        else
        {
            newsPackets = new Dictionary<DateTime, NewsPacket>();
            newsPackets.Add(DateTime.Now, packet);
            currentPacketIndex = 0;
        }


        currentNewsPacket = packet;

        if (packet.useEnglishOnly)
        {
            textIndex = 0;
        }

        // --------- Title
        // Show/Hide Title
        titleLabel.gameObject.SetActive(packet.hasTitle);

        // Setup title of the news page.
        if (packet.hasTitle)
        {
            // Set text and colour properly
            titleLabel.text = packet.titleLabel[textIndex];
            titleLabel.color = packet.titleColor;
        }

        // --------- Subtitle
        // Show / Hide Subtitle
        subtitleLabel.gameObject.SetActive(packet.hasSubtitle);
        if (packet.hasSubtitle)
        {
            subtitleLabel.text = packet.subtitleLabel[textIndex];
            subtitleLabel.color = packet.subtitleLabelColor;
        }

        // --------- Time
        timeLabel.gameObject.SetActive(packet.hasTime);
        if(packet.hasTime) 
        {
            // Test renders have no real timestamp, so a placeholder is shown.
            if (isTest.Value && packet.usePlayfabTimestamp) { timeLabel.text = "<Timestamp>"; }
            else if(packet.usePlayfabTimestamp)
            {
                // Insert playfab timestamp
                TimeSpan diff = new TimeSpan(packet.days, 0, 0, 0);
                // The range starts at the PlayFab timestamp in local time and ends packet.days
                // later; packet.hours is not added here. For example, a start on day 5 with days 3
                // prints day 5 to day 8, each day with its month cast to ShortMonths, then the
                // start time on a new line.
                DateTime startDate = timestamp.Value.ToLocalTime();
                DateTime endDate = startDate;
                endDate = endDate.Add(diff);

                string finalString = string.Format("{0} {1} - {2} {3} \n {4:hh:mm tt}", startDate.Day, (ShortMonths)startDate.Month, endDate.Day, (ShortMonths)endDate.Month, startDate);
                timeLabel.text = finalString;
            }
            else
            {
                timeLabel.text = packet.timeLabel;
            }
            // The colour is applied whichever of the three sources filled the label.
            timeLabel.color = packet.timeLabelColor;
        }

        // --------- Feature Image
        featureImage.gameObject.SetActive(packet.hasFeatureImage);
        // Reset to opaque white because an earlier page's fade may have lowered its alpha.
        featureImage.color = Color.white;

        // Setup Feature Image
        if (packet.hasFeatureImage)
        {
            // Set the sprite based on the load type
            switch (packet.imageLoadType)
            {
                // Path loads from Resources; the two atlas cases use the hero card lookup or the
                // loot icon lookup.
                case ImageLoadType.Path:
                    featureImage.sprite = Resources.Load<Sprite>(packet.featureImagePath);
                    break;
                case ImageLoadType.HeroAtlas:
                    featureImage.sprite = CharacterDataUtility.Instance.GetCard(packet.featureHero);
                    break;
                case ImageLoadType.LootAtlas:
                    featureImage.sprite = LootDataUtility.Instance.GetIcon(packet.featureLoot);
                    break;
                default:
                    Debug.LogError("Unhandled Type");
                    break;
            }

            RectTransform imgRect = featureImage.GetComponent<RectTransform>();
            // The image spans the full width and, vertically, runs from featureImageOffset to
            // featureImageOffset + featureImageHeight in parent-relative units. For example,
            // offset 0.4 and height 0.5 cover 0.4 to 0.9.
            imgRect.anchorMin = new Vector2(0, packet.featureImageOffset);
            imgRect.anchorMax = new Vector2(1, packet.featureImageOffset + packet.featureImageHeight);

            // Hide if null
            if (featureImage.sprite == null)
            {
                // A failed load or lookup hides the image rather than showing an empty white
                // rectangle.
                featureImage.gameObject.SetActive(false);
            }
        }

        string bgName = string.Empty;
        // NewsBackgrounds backgrounds sit under a NewsBackgrounds folder in Resources; for the other
        // load type, bgName is used as the whole Resources path.
        if(packet.bgLoadType == BGLoadType.NewsBackgrounds)
        {
            bgName = "NewsBackgrounds/";
        }

        // --------- Background Feature Image
        backgroundImage.sprite = Resources.Load<Sprite>(bgName + packet.bgName);
        backgroundImage.color = packet.bgColor;

        // If something went wrong, use black as background color.
        if (backgroundImage.sprite == null)
        {
            backgroundImage.color = Color.black;
        }

        // Both anchors sit at the same height, bgAnchor, so the image keeps its own size, and
        // bgPivot picks which part of it lines up with that height. Zeroing anchoredPosition drops
        // any offset left from an earlier packet.
        RectTransform bgRect = backgroundImage.GetComponent<RectTransform>();
        bgRect.anchorMin = new Vector2(0, packet.bgAnchor);
        bgRect.anchorMax = new Vector2(1, packet.bgAnchor);
        bgRect.pivot = new Vector2(0.5f, packet.bgPivot);
        bgRect.anchoredPosition = Vector2.zero;

        // --------- Hood Gradient
        hoodImage.enabled = packet.hasHood;
        hoodImage.color = packet.hoodColor;
        // Base colour for the hood fade; the coroutine changes only its alpha.
        curHoodColor = packet.hoodColor;
        // Only the hood's bottom edge moves; its other anchors stay as set in the scene.
        hoodRect.anchorMin = new Vector2(0, packet.hoodHeight);

        // --------- Content Panel
        contentPanelImage.enabled = packet.hasContentBG;
        contentPanelImage.color = packet.contentPanelBGColor;
        contentPanelRoot.anchorMax = new Vector2(1, packet.contentBGHeight);
        // Remembered as the collapsed size that the collapse animation returns to.
        curContentPanelHeight = contentPanelRoot.anchorMax;

        // Stop the expanding process if it is doing so.
        StopAllCoroutines();
        // Clearing the scroll velocity stops leftover inertia from the previous page from pushing
        // the new content into the expand or collapse range.
        scroller.velocity = Vector2.zero;
        isExpanding = false;
        // Each page starts collapsed and scrolled to the top, matching the panel height just set.
        contentMode = ContentMode.Collapsed;
        subContentRoot.anchoredPosition = Vector2.zero;

        // --------- Pool SubContents
        // Takes whatever pooled contents we have in the list. and require the difference
        int reqSubContents = packet.subcontents.Count - pooledSubContents.Count;
        // reqSubContents is zero or negative when the pool is large enough, so nothing is created.
        // The template is deactivated first, so clones start inactive and the template itself
        // never shows. For example, 5 subcontents with 3 pooled creates 2; a later page with 2
        // renders the first 2 and hides the other 3.
        subcontentTemplate.SetActive(false);
        for(int i=0; i< reqSubContents; i++)
        {
            var o = Instantiate<GameObject>(subcontentTemplate, subContentRoot.transform);
            pooledSubContents.Add(o.GetComponent<SubcontentRenderer>());
            o.name = "SubContent";
        }

        // Use and cleanup the pooled objects as needed.
        for(int i=0; i<pooledSubContents.Count; i++)
        {
            if(i < packet.subcontents.Count)
            {
                // Pooled renderers are reused in list order and get the same text index as the
                // page.
                pooledSubContents[i].RenderSubcontent(packet.subcontents[i], textIndex);
                pooledSubContents[i].gameObject.SetActive(true);
            }
            else
            {
                pooledSubContents[i].gameObject.SetActive(false);
            }
        }

        // --------- Info Button
        infoButton.transform.parent.gameObject.SetActive(packet.hasInfoButton);
        // Stored even when the info button is hidden; only that button's click reads it.
        redirectLink = packet.infoButtonLink;

        // Rebuild Layout is slower than expected, but it should be sufficient.
        Invoke("RebuildLayout", 0.01f);

        // Called for every page, including after each OK press.
        MenuEventManager.Instance.ShowMenu("BulletinMenu");
    }

    /// <summary>
    /// Forces the subcontent layout to update now and then scrolls back to the top, because the
    /// rebuild can change the content's size after RenderPacket set its position.
    /// </summary>
    private void RebuildLayout()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(subContentRoot);
        subContentRoot.anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// Scroll listener that starts the expand or collapse coroutine. When the shown packet is
    /// expandable and no animation is running, content dragged up past expandThreshold expands, and
    /// content dragged more than 100 units below the top collapses; anything in between does
    /// nothing.
    /// </summary>
    private void OnScroll(Vector2 delta)
    {
        // If there isn't a packet, quit early.
        if (newsPackets.Count <= 0) { return; }


        // If False, allow expansion
        if (!isExpanding && currentNewsPacket.isExpandable)
        {
            if (subContentRoot.anchoredPosition.y > currentNewsPacket.expandThreshold) // Trigger expansion
            {
                contentMode = ContentMode.Expanded;
                StopAllCoroutines();
                StartCoroutine(ExpandContentPanel());
            }
            else if (subContentRoot.anchoredPosition.y < -100) // Collapse if user scroll more than 100 DOWN.
            {
                contentMode = ContentMode.Collapsed;
                StopAllCoroutines();
                StartCoroutine(ExpandContentPanel());
            }
        }
    }

    /// <summary>
    /// Runs every frame until the panel's anchorMax reaches its target, covering 10 ×
    /// RealTime.deltaTime of the remaining distance each frame; with a step of 1/60 that is about a
    /// sixth. Expanded mode targets targetExpansion and fades the feature image and hood out, while
    /// collapsed mode targets curContentPanelHeight and fades them back in. Vector2 inequality is
    /// Unity's approximate comparison, so the lerp does reach its target.
    /// </summary>
    private IEnumerator ExpandContentPanel()
    {
        isExpanding = true;
        while(true)
        {
            // Expand, onwards...
            if (contentMode == ContentMode.Expanded)
            {

                if (contentPanelRoot.anchorMax != targetExpansion)
                {
                    contentPanelRoot.anchorMax = Vector2.Lerp(contentPanelRoot.anchorMax, targetExpansion, RealTime.deltaTime * 10f);
                }
                else
                {
                    isExpanding = false;
                    // Ends this coroutine once the target is reached, which lets OnScroll start
                    // the next transition.
                    StopAllCoroutines();
                }

                // Hide Feature Image
                if (currentNewsPacket.hasFeatureImage) { curFeatureImageColor.a = 0; }
                // Alpha targets change only for the parts this packet uses.
                if (currentNewsPacket.hasHood) { curHoodColor.a = 0; }
            }
            // Collapase, onwards...
            else
            {
                // Collapse
                if (contentPanelRoot.anchorMax != curContentPanelHeight)
                {
                    contentPanelRoot.anchorMax = Vector2.Lerp(contentPanelRoot.anchorMax, curContentPanelHeight, RealTime.deltaTime * 10f);
                }
                else
                {
                    isExpanding = false;
                    StopAllCoroutines();
                }

                // Show Feature Image
                if (currentNewsPacket.hasFeatureImage) { curFeatureImageColor.a = 1; }
                if (currentNewsPacket.hasHood) { curHoodColor.a = 1; }
            }

            // The fades use the same per-frame factor as the panel, so they move together.
            featureImage.color = Color.Lerp(featureImage.color, curFeatureImageColor, RealTime.deltaTime * 10f);
            hoodImage.color = Color.Lerp(hoodImage.color, curHoodColor, RealTime.deltaTime * 10f);

            yield return null;
        }
    }

    /// <summary>
    /// Moves to the next passing packet, or hides the menu after the last one. For example, with 3
    /// packets, pressing OK on index 2 makes it 3 and closes the menu.
    /// </summary>
    private void OnOkButtonPressed()
    {
        AudioManager.Instance.Play("event:/UI/Confirm");

        currentPacketIndex++;
        if (currentPacketIndex >= newsPackets.Count) 
        { 
            MenuEventManager.Instance.HideMenu("BulletinMenu", false);
            return; 
        }

        RenderPacket(newsPackets.Values.ElementAt(currentPacketIndex), newsPackets.Keys.ElementAt(currentPacketIndex));
    }

    /// <summary>
    /// Closes without advancing; the next RequestNews resets the index.
    /// </summary>
    private void OnSkipButtonPressed()
    {
        AudioManager.Instance.Play("event:/UI/Back");
        MenuEventManager.Instance.HideMenu("BulletinMenu", false);
    }

    /// <summary>
    /// Opens the link from the shown packet according to its linkMode; any other mode does nothing.
    /// </summary>
    private void OnInfoButtonPressed()
    {
        AudioManager.Instance.Play("event:/UI/Confirm");
        switch (currentNewsPacket.linkMode)
        {
            case LinkMode.KTPlayDeepLink:
                KTPlay.OpenDeepLink(redirectLink);
                break;
            case LinkMode.WebLink:
                Application.OpenURL(redirectLink);
                break;
        }
    }

    /// <summary>
    /// Hides the busy screen and shows a red prompt, titled from the localized UhOh row, with the
    /// given message; the bulletin menu is not hidden here.
    /// </summary>
    public static void ShowErrorAndQuit(string message)
    {
        BusyScreen.Instance.Hide();
        GenericPromptManager.Instance.ShowGenericPromptMenu(
            new GenericPromptData(Google2u.PromptsDB.Instance.GetRow(Google2u.PromptsDB.rowIds.UhOh).GetStringDataByIndex(GameManager.language),
            message, null, null, PopUpColor.RED));
    }
}
