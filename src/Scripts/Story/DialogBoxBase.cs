/*
 * Drives one dialog box in a story slide: on slide start it swaps bracketed tokens in the text for
 * hero names, fills or hides the nameplate, then fades the text in through a CanvasGroup and
 * raises OnStateChanged once the fade delay ends. OnSlideEnd fades the text out and raises the
 * event again, ForceShow jumps straight to the shown state, and Reset hides the text again. Names
 * come from the HeroList store, the AdventureManager hero lists and the available party, with the
 * actor's own name as the last fallback.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ReusableScripts.Generic;
using SolroRel.Adventures;
using Selvefen.Animation;
using UnityEngine;
using TMPro;

namespace SolroRel.Story
{
  public abstract class DialogBoxBase : MonoBehaviour, IStoryElement
  {
    /// <summary>
    /// Delimiters of a name token in dialog text, such as [0] for a party slot or [DefaultName] for
    /// a hero.
    /// </summary>
    private const char START_AT = '[';
    private const char END_AT = ']';

    [Header("Actor That Is Speaking")]
    [SerializeField] private ActorData _actorData;
    /// <summary>
    /// Set only when the fade-in finishes or ForceShow runs, and cleared by Reset.
    /// </summary>
    private bool _animationIsComplete = false;

    [Header("UI Elements")]
    [SerializeField]
    private TextMeshProUGUI _dialogText;
    [SerializeField] private CanvasGroup _dialogTextCanvasGroup;
    [SerializeField] private GameObject _nameBox;
    [SerializeField] private TextMeshProUGUI _nameText;


    public event StateChanged OnStateChanged;
    protected abstract void OnTypingFinished();

    public bool AnimationIsComplete
    {
      get { return _animationIsComplete; }
    }

    private void Awake()
    {
      useGUILayout = false;

      // Falls back to any CanvasGroup on this object or its children, and creates one on the text
      // object if none exists, so the fades below always have a target.
      if (_dialogTextCanvasGroup == null)
      {
        _dialogTextCanvasGroup = GetComponentInChildren<CanvasGroup>();

        if (_dialogTextCanvasGroup == null)
        {
          _dialogTextCanvasGroup = _dialogText.gameObject.AddComponent<CanvasGroup>();
        }
      }

      // Text and nameplate start hidden until OnSlideStart.
      _dialogTextCanvasGroup.alpha = 0;
      _nameBox.SetActive(false);
    }

    private string InsertCharacterNamesIntoText(string textString)
    {
      // The loop runs while both delimiters are present, and each pass replaces every copy of the
      // first token; an unresolved token becomes (NAME NOT FOUND) rather than staying in the text.
      while (textString.Contains(START_AT) && textString.Contains(END_AT))
      {
        textString = HandleNameInsertion(textString);
      }

      return textString;
    }

    private string HandleNameInsertion(string textString)
    {
      if (!textString.Contains(START_AT) || !textString.Contains(END_AT))
      {
        return textString;
      }

      // Example: for "Hello [2]" the '[' is at 6, so firstIndex is 7, secondIndex 8 and nameLength
      // 1, giving searchInfo "2" and searchStringReplace "[2]".
      int firstIndex = textString.IndexOf(START_AT, 0) + 1;
      int secondIndex = textString.IndexOf(END_AT, firstIndex);
      int nameLength = secondIndex - firstIndex;
      string searchInfo = textString.Substring(firstIndex, nameLength);

      string searchStringReplace = textString.Substring(firstIndex - 1, nameLength + 2);

      string nameString = "(NAME NOT FOUND)";

      var partyIndex = 0;
      // A token that parses as an integer is a slot in the available party; anything else is
      // matched against hero DefaultName values.
      var isPartyIndex = int.TryParse(searchInfo, out partyIndex);
      if (isPartyIndex)
      {
        var heroData = GetGameHeroInAvailablePartyByIndex(partyIndex);

        if (heroData != null)
        {
          nameString = heroData.PlayerGivenName;
        }
        else
        {
          Debug.LogWarning(string.Format("Warning! Dialog box could not find hero for the given party index of {0}", partyIndex));
        }
      }
      else
      {
        // The HeroList entry's Name is preferred; the AdventureManager hero list is tried only
        // when no entry has that DefaultName, and its PlayerGivenName is used only when non-empty.
        var heroInformation = DataStorage.Heroes.HeroList.Instance.Heroes.FirstOrDefault(hero => hero.DefaultName.Equals(searchInfo));

        if (heroInformation != null)
        {
          nameString = heroInformation.Name;
        }
        else
        {
          var heroData = AdventureManager.Instance.AllHeroes.FirstOrDefault(hero => hero.DefaultName.Equals(searchInfo));

          if (heroData != null)
          {
            if (heroData.PlayerGivenName.Length > 0)
            {
              nameString = heroData.PlayerGivenName;
            }
            else
            {
              Debug.LogWarning(string.Format("Warning! Dialog box found hero {0}, but the given name is empty!", searchInfo));
            }
          }
          else
          {
            Debug.LogWarning(string.Format("Warning! Dialog box could not find hero for the given class name of {0}", searchInfo));
          }
        }
      }

      // String.Replace swaps every occurrence of the bracketed token, not only the first.
      textString = textString.Replace(searchStringReplace, nameString);
      return textString;
    }

    /// <summary>
    /// Shows the name box whenever an actor is set, then picks its text: party-member actors use
    /// the hero's Name and hide the box if the slot is empty, while other actors fall back to
    /// ActorName whenever no hero lookup gives a name.
    /// </summary>
    private void SetupNamePlateDisplay()
    {
      if (_actorData != null)
      {
        _nameBox.SetActive(true);
        if (_actorData is ContextualPartyMemberActor)
        {
          // Get number of party member this actor represents from ContextualPartyMemberActor
          var partyMemberIndex = (_actorData as ContextualPartyMemberActor).PartyMemberIndex;

          // Get HeroData of that party member from AdventureManager, and set name of NameBox
          var heroData = GetGameHeroInAvailablePartyByIndex(partyMemberIndex);

          if (heroData != null)
          {
            _nameText.text = heroData.Name;
          }
          else
          {
            _nameBox.SetActive(false);
          }
        }
        else
        {
          // Unity object truth test: false when no summary asset is linked, in which case
          // ActorName is shown.
          if (_actorData.LinkedSummaryData)
          {
            // Matching here is by identifier, unlike the DefaultName match in HandleNameInsertion.
            var heroInformation = DataStorage.Heroes.HeroList.Instance.Heroes.FirstOrDefault(hero => hero.UniqueIdentifier.Equals(_actorData.LinkedSummaryData.Identifier));

            if (heroInformation != null)
            {
              _nameText.text = heroInformation.Name;
            }
            else
            {
              var heroData = AdventureManager.Instance.GetAvailableHeroParty().FirstOrDefault(hero =>
                 hero != null && hero.BaseHeroData != null && hero.BaseHeroData.Identifier.Equals(_actorData.LinkedSummaryData.Identifier)
                );

              if (heroData != null)
              {
                if (heroData.PlayerGivenName.Length > 0)
                {
                  _nameText.text = heroData.PlayerGivenName;
                }
                else
                {
                  _nameText.text = _actorData.ActorName;
                }
              }
              else
              {
                _nameText.text = _actorData.ActorName;
              }
            }
          }
          else
          {
            _nameText.text = _actorData.ActorName;
          }
        }
      }
      else
      {
        _nameBox.SetActive(false);
      }
    }

    /// <summary>
    /// Returns null and logs a warning for a negative index or one at or past the party count, so
    /// callers must handle null.
    /// </summary>
    private GameHeroData GetGameHeroInAvailablePartyByIndex(int partyMemberIndex)
    {
      var availableParty = AdventureManager.Instance.GetAvailableHeroParty();
      if (partyMemberIndex >= 0 && partyMemberIndex < availableParty.Count)
      {
        return availableParty[partyMemberIndex];
      }

      Debug.LogWarning(string.Format("Warning! ContextualPartyMemberActor party index of {0} is not valid!", partyMemberIndex));
      return null;
    }

    public void OnSlideStart(float duration)
    {
      // Setup dialog text string and nameplate if there is an actor
      string textToSetup = _dialogText.text;
      // Reads the text currently on the component and writes the resolved version back, so the
      // tokens are gone after the first slide start.
      textToSetup = InsertCharacterNamesIntoText(textToSetup);
      _dialogText.text = textToSetup;
      SetupNamePlateDisplay();

      // Animate text and nameplate
      StartCoroutine(AnimateIn(duration));
    }

    private IEnumerator AnimateIn(float duration)
    {
      // Alpha is forced to 0 first so the fade always starts from hidden, even after ForceShow.
      _dialogTextCanvasGroup.alpha = 0;
      Animate.Alpha(_dialogTextCanvasGroup, 1, duration, 0);
      // Completion follows this wait rather than the tween, so the flag and event come after the
      // given duration.
      yield return new WaitForSeconds(duration);

      _animationIsComplete = true;
      if (OnStateChanged != null)
        OnStateChanged();
    }

    public void OnSlideEnd(float duration)
    {
      StartCoroutine(AnimateOut(duration));
    }

    private IEnumerator AnimateOut(float duration)
    {
      Animate.Alpha(_dialogTextCanvasGroup, 0, duration, 0);
      yield return new WaitForSeconds(duration);

      if (OnStateChanged != null)
        OnStateChanged();
    }

    public void ForceShow()
    {
      // Cancels a running AnimateIn or AnimateOut coroutine so its delayed flag change and
      // OnStateChanged do not also fire after this.
      StopAllCoroutines();

      _animationIsComplete = true;
      _dialogTextCanvasGroup.alpha = 1;

      if (OnStateChanged != null)
        OnStateChanged();
    }

    /// <summary>
    /// Returns the text to the hidden state Awake sets; the nameplate is left as it is.
    /// </summary>
    public void Reset()
    {
      _animationIsComplete = false;
      _dialogTextCanvasGroup.alpha = 0;
    }
  }
}
