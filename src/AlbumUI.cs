using TMPro;
using UnityEngine;
using Zenject;

/// <summary>
/// Shows the page numbers of the album's open spread. Album keeps its page indices to itself, so
/// this counts the spreads on its own, following each flip.
/// </summary>
public class AlbumUI : MonoBehaviour {
    [System.Serializable]
    public class Settings {
        /// <summary>
        /// {0} is the page number counted from 1. For example, "- {0} -" shows "- 3 -".
        /// </summary>
        public string pageNumberFormat = "{0}";
    }

    public TextMeshProUGUI leftPageNumberText;
    public TextMeshProUGUI rightPageNumberText;

    private Settings _settings;
    private int      _spread;
    private int      _numberOfPages;

    [Inject]
    public void Construct(Settings settings) {
        _settings = settings;
    }

    /// <summary>
    /// Goes back to the first spread, where Album.Init and Album.Refresh leave the pages.
    /// </summary>
    public void InitPages(int numberOfPages) {
        _numberOfPages = numberOfPages;
        _spread        = 0;
        UpdatePageNumbers();
    }

    /// <summary>
    /// Right moves one spread forward and left one back, as Album.NextPage and PreviousPage do.
    /// </summary>
    public void FlipPage(Side side) {
        _spread += side == Side.right ? 1 : -1;
        UpdatePageNumbers();
    }

    public void PageNumberTextsActivate(bool enable) {
        leftPageNumberText.gameObject.SetActive(enable);
        rightPageNumberText.gameObject.SetActive(enable);
    }

    /// <summary>
    /// Spread n shows pages 2n and 2n+1, as Album's slots 1 and 2 do. A page past the last one
    /// shows no number.
    /// </summary>
    void UpdatePageNumbers() {
        leftPageNumberText.text  = PageNumber(_spread * 2);
        rightPageNumberText.text = PageNumber(_spread * 2 + 1);
    }

    string PageNumber(int pageIndex) {
        return pageIndex >= 0 && pageIndex < _numberOfPages
            ? string.Format(_settings.pageNumberFormat, pageIndex + 1)
            : string.Empty;
    }
}
