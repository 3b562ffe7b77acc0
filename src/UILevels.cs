/*
 * Level list for one package. Awake records the clip panel's starting position and clip range, and
 * each Activate restores them so the list reopens at its start. Activate then destroys the old
 * tiles, clones and fills one tile per level of package, and repositions the grid. package must be
 * set before Activate. Clicks go on to the UI's level check.
 */
using UnityEngine;

public class UILevels : MonoBehaviour
{
    [HideInInspector]
    public PackageInfo package;

    public UILevelItem item;

    public UIGrid grid;

    public UIPanel clip;

    private Vector3 org;

    private Vector4 orgRange;

    protected void Awake()
    {
        this.org = this.clip.transform.localPosition;
        this.orgRange = this.clip.clipRange;
    }

    protected void Activate()
    {
        this.clip.transform.localPosition = this.org;
        this.clip.clipRange = this.orgRange;
        foreach (UILevelItem oldItem in this.grid.GetComponentsInChildren<UILevelItem>())
        {
            DestroyImmediate(oldItem.gameObject);
        }

        foreach (LevelInfo info in this.package.levels)
        {
            UILevelItem levelItem = ComponentUtils.Clone(this.item);
            levelItem.info = info;
            levelItem.transform.parent = this.grid.transform;
            levelItem.transform.localPosition = Vector3.zero;
            levelItem.transform.localScale = Vector3.one;
            levelItem.UpdateItem();
        }
        this.grid.Reposition();
    }

    private void UpdateItems()
    {
    }

    public void ItemClick(LevelInfo info)
    {
        UI.instance.CheckLevel(info);
    }
}
