/*
 * Debug overlay that builds its cheat buttons from attributes. On first opening it scans the
 * executing assembly for methods marked with Debug and DebugValidate attributes, links each cheat
 * to a validator by name, and files the cheats by category. UI elements for a category are
 * instantiated the first time that category is shown and kept afterwards, with only the current
 * category's elements active. The left and right buttons cycle through every EDebugCategory value
 * with wrap-around, and the debug button shows or hides the whole overlay through its canvas
 * group. The screen also holds the time scale cheats and shortcuts to the console and free cam
 * screens.
 */
using UnityEngine;
using UnityEngine.UI;

using Eppy;

using LorvaTor.ScreenModule;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Reflection;
#pragma warning disable CA2000
public class DebugScreen : BaseScreen
{
    #region Fields

    /// <summary>
    /// Private and static methods are included so that cheats such as the private static ones in
    /// DebugCardCheats are found.
    /// </summary>
    public const BindingFlags GET_METHODS_FLAGS = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    [SerializeField]
    private CanvasGroup DebugCanvasGroup;

    [SerializeField]
    private GameObject DebugTriggerPrefab;
    [SerializeField]
    private GameObject DebugTogglePrefab;
    [SerializeField]
    private GameObject DebugAutoPrefab;

    [SerializeField]
    private Transform DebugElementsContainer;

    [SerializeField]
    private TMPro.TextMeshProUGUI CategoryTitleText;
    [SerializeField]
    private TMPro.TextMeshProUGUI DebugBtnText;
    [SerializeField]
    private DebugFPSCounter FPS;
    [SerializeField]
    private TMPro.TextMeshProUGUI TimeScaleText;

    /// <summary>
    /// Per category, Item1 records whether the category's elements have been instantiated yet, and
    /// Item2 holds those elements.
    /// </summary>
    private Dictionary<EDebugCategory, Eppy.Tuple<bool, List<DebugElement>>> m_DebugElements = new Dictionary<EDebugCategory, Eppy.Tuple<bool, List<DebugElement>>>();
    private Dictionary<EDebugCategory, List<DebugAttribute>> m_DebugAttributes = new Dictionary<EDebugCategory, List<DebugAttribute>>();

    private bool m_DebugIsActive = false;
    private bool m_IsInitialized;
    /// <summary>
    /// Index into m_DebugCategories, not an enum value.
    /// </summary>
    private int m_CurrentCategory;
    private List<EDebugCategory> m_DebugCategories;


    #endregion

    #region Methods

    #region Unity Methods
    protected override void Awake()
    {
        base.Awake();

        // Starts hidden and unclickable; nothing is built until the debug button first opens the
        // screen.
        DebugCanvasGroup.alpha = 0f;
        DebugCanvasGroup.blocksRaycasts = DebugCanvasGroup.interactable = false;
        m_DebugIsActive = false;
    }


    #endregion


    #region Time Scale Methods


    private void SetTimeScale(float aTimeScale)
    {
        // Keeps the scale between 1/64 and 64. Doubling from 1 stops at 64 after six presses, and
        // halving stops at 0.015625.
        Time.timeScale = Mathf.Clamp(aTimeScale, 0.015625f, 64f);
        TimeScaleText.text = Time.timeScale.ToString();
        // The label is shown only while the speed differs from exactly 1.
        TimeScaleText.gameObject.SetActive(Time.timeScale != 1f);
    }

    [Debug(EDebugCategory.MainMenu, "Speed +")]
    private void AddTimeScale()
    {
        SetTimeScale(Time.timeScale * 2f);
    }

    [Debug(EDebugCategory.MainMenu, "Speed -")]
    private void RemoveTimeScale()
    {
        SetTimeScale(Time.timeScale / 2f);
    }

    [Debug(EDebugCategory.MainMenu, "Speed Reset")]
    private void ResetTimeScale()
    {
        SetTimeScale(1f);
    }

    [Debug(EDebugCategory.MainMenu, "ShowConsole")]
    private void ShowConsole()
    {
        LorvaTor.MonoSingleton<ScreenManager>.Instance.ShowScreen(EScreen.ConsoleScreen, string.Empty);
    }

    [Debug(EDebugCategory.MainMenu, "StartFreeCam")]
    private void StartFreeCam()
    {
        LorvaTor.MonoSingleton<ScreenManager>.Instance.ShowScreen(EScreen.FreeCamScreen, string.Empty);
    }

    protected void Initialize()
    {
        // Runs once; later openings reuse the attributes and elements built here.
        if (m_IsInitialized)
        {
            return;
        }

        m_IsInitialized = true;

        m_DebugCategories = Enum.GetValues(typeof(EDebugCategory)).Cast<EDebugCategory>().ToList();
        m_CurrentCategory = 0;

        foreach (EDebugCategory tCategory in m_DebugCategories)
        {
            m_DebugElements.Add(tCategory, Eppy.Tuple.Create(false, new List<DebugElement>()));
            m_DebugAttributes[tCategory] = new List<DebugAttribute>();
        }

        // Validators are collected in a full first pass so that every cheat in the second pass can
        // be matched against all of them, whatever order the assembly reports its types in.
        List<DebugValidateAttribute> tValidateAttributes = new List<DebugValidateAttribute>();
        Type[] tAssemblyTypes = Assembly.GetExecutingAssembly().GetTypes();

        for (int i = 0; i < tAssemblyTypes.Length; i++)
        {
            Type tAssemblyType = tAssemblyTypes[i];
            MethodInfo[] tMethodInfos = tAssemblyType.GetMethods(GET_METHODS_FLAGS).Where(m => m.GetCustomAttributes(typeof(DebugValidateAttribute), false).Length > 0).ToArray();

            foreach (MethodInfo tMethodInfo in tMethodInfos)
            {
                foreach (DebugValidateAttribute tDebugValidateAttribute in tMethodInfo.GetCustomAttributes(typeof(DebugValidateAttribute), false).Cast<DebugValidateAttribute>())
                {
                    tDebugValidateAttribute.SetMethodInformation(tAssemblyType, tMethodInfo);
                    tValidateAttributes.Add(tDebugValidateAttribute);
                }
            }
        }

        for (int i = 0; i < tAssemblyTypes.Length; i++)
        {
            Type tAssemblyType = tAssemblyTypes[i];
            MethodInfo[] tMethodInfos = tAssemblyType.GetMethods(GET_METHODS_FLAGS).Where(m => m.GetCustomAttributes(typeof(DebugAttribute), false).Length > 0).ToArray();

            for (int j = 0; j < tMethodInfos.Length; j++)
            {
                MethodInfo tMethodInfo = tMethodInfos[j];
                foreach (DebugAttribute attribute in tMethodInfo.GetCustomAttributes(typeof(DebugAttribute), false).Cast<DebugAttribute>())
                {
                    attribute.SetMethodInformation(tAssemblyType, tMethodInfo);

                    // A validator applies when its CheatName equals the cheat's Title, for example
                    // DebugValidate("Add Card") for the Add Card cheat. If several match, only the
                    // first one found is used.
                    DebugValidateAttribute tValidateAttribute = tValidateAttributes.FirstOrDefault(dva => dva.CheatName.Equals(attribute.Title));
                    if (tValidateAttribute != null)
                    {
                        attribute.SetValidateFunction(tValidateAttribute);
                    }

                    m_DebugAttributes[attribute.m_Category].Add(attribute);
                }
            }
        }

        // Builds and shows the first category; passing 0 as the previous category is harmless,
        // since its element list is still empty.
        ChangeCategory(0, 0);
    }

    public void SetFPSBaseToggle(bool aFPSBaseValue)
    {
        FPS.ForceFPSToggle(aFPSBaseValue);
    }
    private void ChangeCategory(int aPreviousCategory, int aNewCategory)
    {
        foreach (DebugElement tDebugElement in m_DebugElements[m_DebugCategories[aPreviousCategory]].Item2)   //deactivate all elements from previous category
        {
            tDebugElement.gameObject.SetActive(false);
        }

        m_CurrentCategory = aNewCategory;   //update new category

        EDebugCategory tNewCategory = m_DebugCategories[aNewCategory];
        // Inserts a space at each change from lower to upper case, so MainMenu is shown as Main
        // Menu.
        CategoryTitleText.text = Regex.Replace(tNewCategory.ToString(), "([a-z])([A-Z])", "$1 $2");

        if (m_DebugElements[tNewCategory].Item1)    //if this category has already been created
        {
            foreach (DebugElement tDebugElement in m_DebugElements[tNewCategory].Item2)
            {
                // Elements that are already built are re-checked with CanActivate each time the
                // category is shown, so their visibility can change between visits.
                tDebugElement.gameObject.SetActive(tDebugElement.CanActivate());
            }
        }
        else    //if not yet created go for it
        {
            InitializeCategory(tNewCategory);
        }
    }

    private void InitializeCategory(EDebugCategory aCategory)
    {
        DebugElement tDebugElement = null;

        foreach (DebugAttribute tDebugAttribute in m_DebugAttributes[aCategory])
        {
            // Picks the prefab by the attribute's debug type; the prefab must carry a DebugElement
            // component.
            switch (tDebugAttribute.m_Type)
            {
                case EDebugType.Trigger:
                    tDebugElement = Instantiate(DebugTriggerPrefab).GetComponent<DebugElement>();
                    break;

                case EDebugType.Toggle:
                    tDebugElement = Instantiate(DebugTogglePrefab).GetComponent<DebugElement>();
                    break;

                case EDebugType.Auto:
                    tDebugElement = Instantiate(DebugAutoPrefab).GetComponent<DebugElement>();
                    break;
            }

            if (tDebugElement != null)
            {
                tDebugElement.SetAttribute(tDebugAttribute);

                // Parenting with worldPositionStays false, then zeroing z and resetting the scale,
                // keeps the element flat and at its layout size inside the container.
                tDebugElement.transform.SetParent(DebugElementsContainer, false);
                RectTransform tRectTansform = tDebugElement.transform as RectTransform;
                tRectTansform.anchoredPosition3D = new Vector3(tRectTansform.anchoredPosition3D.x, tRectTansform.anchoredPosition3D.y, 0f);
                tRectTansform.localScale = Vector3.one;

                m_DebugElements[aCategory].Item2.Add(tDebugElement);
                tDebugElement.gameObject.SetActive(tDebugElement.CanActivate());
            }
        }

        // Marks the category as built so that ChangeCategory reuses these elements instead of
        // instantiating duplicates.
        m_DebugElements[aCategory].Item1 = true;
    }

    #endregion


    #region Callbacks

    public void OnDebugButtonTriggered()
    {
        // Toggles between open and closed; the button label shows the action the next press will
        // take.
        m_DebugIsActive = !m_DebugIsActive;

        DebugCanvasGroup.alpha = m_DebugIsActive ? 1f : 0f;
        DebugCanvasGroup.interactable = DebugCanvasGroup.blocksRaycasts = m_DebugIsActive;
        DebugBtnText.text = m_DebugIsActive ? "CLOSE" : "DEBUG";

        if (m_DebugIsActive)
        {
            // Initialize must run before ChangeCategory, which needs m_DebugCategories.
            // Re-entering the current category refreshes which of its elements may be active.
            Initialize();
            ChangeCategory(m_CurrentCategory, m_CurrentCategory);
        }
    }

    public void OnLeftCategoryButtonTriggered()
    {
        int tPreviousCategory = m_CurrentCategory;

        m_CurrentCategory--;

        // Wraps from the first category to the last; with five categories, index 0 goes to 4.
        if (m_CurrentCategory < 0)
        {
            m_CurrentCategory = m_DebugCategories.Count - 1;
        }

        ChangeCategory(tPreviousCategory, m_CurrentCategory);
    }

    public void OnRightCategoryButtonTriggered()
    {
        int tPreviousCategory = m_CurrentCategory;

        m_CurrentCategory++;

        // Wraps from the last category back to 0.
        if (m_CurrentCategory >= m_DebugCategories.Count)
        {
            m_CurrentCategory = 0;
        }

        ChangeCategory(tPreviousCategory, m_CurrentCategory);
    }

    #endregion

    public override bool OnBackButtonClick()
    {
        return false;
    }

    #endregion
}
