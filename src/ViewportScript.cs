/*
 * Sizes the GridLayoutGroup cells so six fit across the RectTransform's width, each 1.5 times as
 * tall as wide. The sizing runs at start and whenever the rect's dimensions change.
 */
using UnityEngine;
using UnityEngine.UI;

public class ViewportScript : MonoBehaviour
{
    public const int PADDING = 20;  

    GridLayoutGroup gridLayoutGroup;
    RectTransform rect;

    void Start()
    {
        gridLayoutGroup = GetComponent<GridLayoutGroup>();
        rect = GetComponent<RectTransform>();

        // The cast truncates before the integer division: a width of 1000.9 gives 1000 / 6 = 166,
        // so cells are 166 by 249.
        var width = (int) rect.rect.width / 6;
        gridLayoutGroup.cellSize = new Vector2(width, width * 1.5f);
    }

    void OnRectTransformDimensionsChange()
    {
        // Until Start has cached the components, there is nothing to resize.
        if (rect == null)
        {
            return;
        }

        var width = (int) rect.rect.width / 6;
        gridLayoutGroup.cellSize = new Vector2(width, width * 1.5f);
    }
}
