/*
 * One upgrade tile. level runs from 0 to maxLevel - 1, and the owner sets level, price and buyable
 * state. A click on a tile that is not buyable raises clickSignal with false and leaves the level
 * unchanged. A buyable click below the top level raises the level first and then signals, so the
 * listener receives the level being bought. updateGUI shows the level as an animation frame and
 * switches to the gold max look at the top level.
 */
using UnityEngine;

public class UpgradeButton : MonoBehaviour
{
    public delegate void ClickDelegator(UpgradeButton button, int level, bool buyable);

    public ClickDelegator clickSignal;
	
	public exSpriteAnimation upgradeAnimation;
	public exSprite commonFrame;
	public exSprite goldFrame;
	public exSprite icon;
	public exSprite priceFrame;
	public exSprite max;
	
	public Animation clickAnimation;
	public TextMesh title;	
	public TextMesh lockTitle;
    public TextMesh price;

    /// <summary>
    /// Zero-based: with four levels maxLevel is 4 and the top level is 3.
    /// </summary>
    private int level;
    private int maxLevel;
    private int currentPrice;
    /// <summary>
    /// Stays false until the owner calls setBuyable.
    /// </summary>
    private bool buyable = false;

    private void Awake()
    {
        this.max.gameObject.active = false;
		this.goldFrame.gameObject.active = false;
    }

    private void OnMouseDown()
    {
        if (this.buyable == false)
        {
            clickSignal(this, this.level, false);
            return;
        }

        // At the top level a buyable click does nothing and raises no signal.
        if (this.level < this.maxLevel - 1)
        {
            this.level++;
            clickSignal(this, this.level, true);
            this.updateGUI();
			this.clickAnimation.Play("UpgradeClick");
        }
    }

    private void updateGUI()
    {
		// The current clip's frame index equals the level, so the clip needs at least maxLevel
		// frames.
		this.upgradeAnimation.SetFrame(upgradeAnimation.GetCurrentAnimation().name, this.level);
		
		// At the top level, the price, both plain frames and the title are hidden, and the gold
		// frame and max label are shown.
		if (this.level == this.maxLevel - 1)
		{
            this.price.gameObject.active = false;
            this.goldFrame.gameObject.active = true;
            this.max.gameObject.active = true;
			this.priceFrame.gameObject.active = false;
			this.commonFrame.gameObject.active = false;
			this.title.gameObject.active = false;
		}
		
		// Level 0 shows the lock title; any higher level shows the normal title.
		this.lockTitle.renderer.enabled = this.level == 0;
		this.title.renderer.enabled = this.level > 0;
    }

    public void setIcon(string iconName)
    {
        var iconIndex = this.icon.atlas.GetIndexByName(iconName);
        this.icon.SetSprite(this.icon.atlas, iconIndex);
    }

    public void setMaxLevel(int value)
    {
        this.maxLevel = value;
    }

    public int getMaxLevel()
    {
        return this.maxLevel;
    }

    public void setLevel(int value)
    {
        this.level = value;
		
		this.lockTitle.renderer.enabled = this.level == 0;
		this.title.renderer.enabled = this.level > 0;
		
        this.updateGUI();
    }

    public int getLevel()
    {
        return this.level;
    }

    public void setLockTitle(string value)
    {
        this.lockTitle.text = value;
    }
	
    public void setTitle(string value)
    {
        this.title.text = value;
    }

    public void setCurrentPrice(int value)
    {
        this.currentPrice = value;
        this.price.text = value.ToString();
    }

    public int getCurrentPrice()
    {
        return this.currentPrice;
    }

    public void setBuyable(bool value)
    {
        this.buyable = value;
        // Maxed tiles keep their look, though the flag is stored in every case. Below max, child
        // sprites other than "tapFXs" are tinted mid grey when the tile is not buyable, and the
        // three labels are faded to half alpha with zero duration.
        if (this.level < this.maxLevel - 1)
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                var item = this.transform.GetChild(i).gameObject;
                if (item.GetComponent<exSprite>() && item.GetComponent<exSprite>().name != "tapFXs")
                {
                    item.GetComponent<exSprite>().color = value ? new Color(1, 1, 1, 1) : new Color(0.5f, 0.5f, 0.5f, 1);
                }
            }
			
			iTween.FadeTo(this.title.gameObject, value ? 1.0f : 0.5f, 0);
			iTween.FadeTo(this.lockTitle.gameObject, value ? 1.0f : 0.5f, 0);
			iTween.FadeTo(this.price.gameObject, value ? 1.0f : 0.5f, 0);
        }
    }

    public bool isActive()
    {
        return this.level > 0;
    }

    public bool isMaxed()
    {
        // True only at level maxLevel - 1.
        return this.level == this.maxLevel - 1;
    }

    public bool isBuyable()
    {
        return this.buyable;
    }
	
	private void OnDestroy()
	{
		// Clearing the delegate drops its references to listeners.
		this.clickSignal = null;
	}
}
