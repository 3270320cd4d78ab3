// Replacement for the I2 Localization library (I2.Loc): the current language, translation of a
// term from the terms file I2Languages in Resources ({language: {term: text}}), and the Localize
// component that shows a term in the TextMeshProUGUI beside it.
using System.Collections.Generic;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public delegate void OnLocalizeCallback();

        public static event OnLocalizeCallback OnLocalizeEvent;

        static Dictionary<string, Dictionary<string, string>> _terms;
        static string _currentLanguage = "English";

        public static string CurrentLanguage
        {
            get { return _currentLanguage; }
            set
            {
                _currentLanguage = value;
                if (OnLocalizeEvent != null) OnLocalizeEvent();
            }
        }

        /// <summary>The term's text in the current language; the term itself when it has none.</summary>
        public static string GetTranslation(string term)
        {
            if (_terms == null)
                _terms = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(Resources.Load<TextAsset>("I2Languages").text);
            Dictionary<string, string> language;
            string text;
            return _terms.TryGetValue(_currentLanguage, out language) && language.TryGetValue(term, out text) ? text : term;
        }
    }

    public class Localize : MonoBehaviour
    {
        string _term;

        void Awake()
        {
            LocalizationManager.OnLocalizeEvent += OnLocalize;
        }

        void OnDestroy()
        {
            LocalizationManager.OnLocalizeEvent -= OnLocalize;
        }

        public void SetTerm(string term)
        {
            _term = term;
            OnLocalize();
        }

        void OnLocalize()
        {
            if (_term != null) GetComponent<TextMeshProUGUI>().text = LocalizationManager.GetTranslation(_term);
        }
    }
}
