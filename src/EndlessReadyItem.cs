/*
 * Base class for endless-mode ready-screen rows. Subclasses fill in Display, while Show and Hide
 * stack the rows vertically and stagger their background and contents animations by index.
 */
using UnityEngine;

public abstract class EndlessReadyItem : MonoBehaviour {
    public abstract void Display();

    // 아이템이 내가 몇번째이며 전체 몇개인가를 받아옴. 0 부터 시작
    public void Show(int index, int total) {
        float itemVerticalInterval = 150;

        // 첫 번째 아이템이 가장 위에 나와야함
        Vector3 firstItemPosition = new Vector3(0, itemVerticalInterval * ((total - 1) / 2f), 0);
        // Rows are centred on zero, 150 apart; with 3 items, index 0 sits at y 150, then 0, then
        // -150.
        transform.localPosition = firstItemPosition - new Vector3(0, itemVerticalInterval * index, 0);

        var bg = this.FirstDescendantComponent<ResultItemInner>("Background");
        var contents = this.FirstDescendantComponent<ResultItemInner>("Contents");

        float delayTime = index * 0.5f;

        StartCoroutine(bg.Show(delayTime));
        // Contents start 0.25 s after their background, and each row starts 0.5 s after the one
        // before it.
        StartCoroutine(contents.Show(delayTime + 0.25f));
    }

    public void Hide(int index) {
        var bg = this.FirstDescendantComponent<ResultItemInner>("Background");
        var contents = this.FirstDescendantComponent<ResultItemInner>("Contents");

        // On hide, both parts of a row start together, with 0.3 s between rows.
        float delayTime = index * 0.3f;

        StartCoroutine(bg.Hide(delayTime));
        StartCoroutine(contents.Hide(delayTime));
    }
}
