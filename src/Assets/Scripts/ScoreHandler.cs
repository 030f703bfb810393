/*
 * Keeps the game's score and run statistics in static fields and animates two on-screen counters:
 * a hit-combo multiplier and a coin total. ComputeScore adds points, multiplying them by the
 * running combo count for combo hits, and makes the combo text pop up at a given spot. Update
 * closes a combo once HIT_MIN_TIME has built up on the combo timer, refreshes the texts when
 * counts change, and moves each counter through SCALE_DOWN, then FADE, then back to IDLE. The
 * static methods use the transforms and renderers that Awake stores in static fields, so Awake
 * must run first. Init resets the per-run display and Clear resets the totals.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoreHandler : MonoBehaviour
{
	[NonSerialized]
	public static int SCALE_DOWN = 1;

	[NonSerialized]
	public static int FADE = 2;

	[NonSerialized]
	public static int IDLE = 3;

	[NonSerialized]
	public static float START_X_SCALE = 1f;

	[NonSerialized]
	public static float START_Y_SCALE = 1f;

	/// <summary>
	/// Pop size of a counter, 1.75 times its resting scale. Shrinking at one unit per second, it
	/// takes about 0.75 s to get back to 1.
	/// </summary>
	[NonSerialized]
	public static float END_X_SCALE = START_X_SCALE * 1.75f;

	[NonSerialized]
	public static float END_Y_SCALE = START_Y_SCALE * 1.75f;

	/// <summary>
	/// Seconds the combo timer must reach before Update closes the current combo.
	/// </summary>
	[NonSerialized]
	public static float HIT_MIN_TIME = 1.5f;

	[NonSerialized]
	private static int textComboState = IDLE;

	[NonSerialized]
	private static int textCoinsState = IDLE;

	[NonSerialized]
	public static float comboTimer;

	[NonSerialized]
	public static float coinsTimer;

	/// <summary>
	/// lastHitComboCount is the value last written to textCombo, so the string is only rebuilt when
	/// the combo count changes.
	/// </summary>
	[NonSerialized]
	public static int currentHitComboCount;

	[NonSerialized]
	public static int lastHitComboCount;

	[NonSerialized]
	public static float currentScore;

	[NonSerialized]
	public static float lastScore;

	[NonSerialized]
	public static int combosCount;

	[NonSerialized]
	public static int maxHitComboCount;

	[NonSerialized]
	public static int enemiesKilledCount;

	[NonSerialized]
	public static int starsPickedCount;

	[NonSerialized]
	public static int coinsCollectedCount;

	[NonSerialized]
	public static int savedGirlsCount;

	[NonSerialized]
	public static int enemiesEatenCount;

	[NonSerialized]
	public static int enemiesBlastedCount;

	[NonSerialized]
	public static int lastCoinsCollectedCount;

	[NonSerialized]
	private static bool showComboStat;

	[NonSerialized]
	private static bool showCoinsStat;

	public TextMesh textCombo;

	public TextMesh textCoins;

	public MeshRenderer eCoinRenderer;

	private Transform eCoinTransform;

	[NonSerialized]
	private static Transform textComboTransform;

	[NonSerialized]
	private static MeshRenderer textComboRenderer;

	[NonSerialized]
	private static Transform textCoinsTransform;

	[NonSerialized]
	private static MeshRenderer textCoinsRenderer;

	/// <summary>
	/// Stores the text transforms and renderers in static fields so the static ComputeScore and
	/// ShowCoins can reach them. Each Awake that has the meshes assigned overwrites them.
	/// </summary>
	public virtual void Awake()
	{
		if (textCombo != null)
		{
			textComboTransform = textCombo.transform;
		}
		if (textCombo != null)
		{
			textComboRenderer = (MeshRenderer)textCombo.renderer;
		}
		if (textCoins != null)
		{
			textCoinsTransform = textCoins.transform;
		}
		if (textCoins != null)
		{
			textCoinsRenderer = (MeshRenderer)textCoins.renderer;
		}
		if (eCoinRenderer != null)
		{
			eCoinTransform = eCoinRenderer.transform;
		}
	}

	/// <summary>
	/// Resets combo and coin display state for a new run and turns the component back on. Totals
	/// such as coinsCollectedCount and currentScore are left to Clear.
	/// </summary>
	public virtual void Init()
	{
		base.enabled = true;
		comboTimer = 0f;
		coinsTimer = 0f;
		currentHitComboCount = (lastHitComboCount = 0);
		lastCoinsCollectedCount = 0;
		showComboStat = false;
		showCoinsStat = false;
		textComboState = IDLE;
		textCoinsState = IDLE;
		if (textCombo != null)
		{
			textCombo.text = "x0";
		}
		if (textComboTransform != null)
		{
			textComboTransform.localScale = new Vector3(START_X_SCALE, START_Y_SCALE, 1f);
		}
		if (textCoins != null)
		{
			textCoins.text = "000";
		}
		if (textCoinsTransform != null)
		{
			textCoinsTransform.localScale = new Vector3(START_X_SCALE, START_Y_SCALE, 1f);
		}
		if (eCoinRenderer != null)
		{
			// Makes the coin icon start at the same size as the coin text, which it follows during
			// the animation.
			eCoinTransform.localScale = textCoinsTransform.localScale;
		}
	}

	public virtual void Update()
	{
		float deltaTime = Time.deltaTime;
		// Caps the step at 1/16 s, so a long frame cannot push the combo timer or the animations
		// forward in one large jump.
		if (deltaTime > 1f / 16f)
		{
			deltaTime = 1f / 16f;
		}
		if (currentHitComboCount >= 1)
		{
			comboTimer += deltaTime;
			if (currentHitComboCount != lastHitComboCount)
			{
				textCombo.text = "x" + currentHitComboCount;
				lastHitComboCount = currentHitComboCount;
			}
			// The combo closes once the timer reaches 1.5 s. For example, a run of 3 hits adds one
			// to combosCount and may raise maxHitComboCount; a single hit only resets the
			// counters.
			if (comboTimer >= HIT_MIN_TIME && currentHitComboCount > 0)
			{
				if (currentHitComboCount > 1)
				{
					combosCount++;
				}
				if (currentHitComboCount > maxHitComboCount)
				{
					maxHitComboCount = currentHitComboCount;
				}
				comboTimer = 0f;
				currentHitComboCount = (lastHitComboCount = 0);
			}
		}
		if (coinsCollectedCount != lastCoinsCollectedCount)
		{
			// The coin text shows the plain number with no zero padding, unlike the "000" set in
			// Init. The coin icon is shown as soon as the count changes.
			textCoins.text = string.Empty + coinsCollectedCount;
			lastCoinsCollectedCount = coinsCollectedCount;
			eCoinRenderer.gameObject.SetActive(true);
		}
		if (showComboStat)
		{
			if (textComboState == SCALE_DOWN)
			{
				// Shrinks one unit per second from the 1.75 pop size. Once it falls below resting
				// size it snaps to exactly 1 and starts fading.
				textComboTransform.localScale = textComboTransform.localScale - new Vector3(deltaTime, deltaTime, 0f);
				if (textComboTransform.localScale.x < START_X_SCALE)
				{
					textComboState = FADE;
					Vector3 scale = textComboTransform.localScale;
					scale.x = START_X_SCALE;
					scale.y = START_Y_SCALE;
					textComboTransform.localScale = scale;
				}
			}
			else if (textComboState == FADE)
			{
				// Scale keeps falling from 1 toward 0 over about 1 s, while alpha drops 1.25 per
				// second, so the text is fully transparent after about 0.8 s.
				textComboTransform.localScale = textComboTransform.localScale - new Vector3(deltaTime, deltaTime, 0f);
				Color color = textComboRenderer.material.color;
				color.a -= deltaTime * 1.25f;
				textComboRenderer.material.color = color;
				// Clamps the scale at zero so the hide check below sees exactly zero and does not
				// go negative.
				if (textComboTransform.localScale.x < 0f)
				{
					Vector3 scale = textComboTransform.localScale;
					scale.x = 0f;
					scale.y = 0f;
					textComboTransform.localScale = scale;
				}
				if (textComboTransform.localScale.x <= 0f && textComboTransform.localScale.y <= 0f)
				{
					showComboStat = false;
					textComboState = IDLE;
					textComboTransform.gameObject.SetActive(false);
				}
			}
		}
		// From here on the coin counter runs the same animation, with the coin icon's scale copied
		// from the text each frame.
		if (!showCoinsStat)
		{
			return;
		}
		if (textCoinsState == SCALE_DOWN)
		{
			textCoinsTransform.localScale = textCoinsTransform.localScale - new Vector3(deltaTime, deltaTime, 0f);
			eCoinTransform.localScale = textCoinsTransform.localScale;
			if (textCoinsTransform.localScale.x < START_X_SCALE)
			{
				textCoinsState = FADE;
				Vector3 scale = textCoinsTransform.localScale;
				scale.x = START_X_SCALE;
				scale.y = START_Y_SCALE;
				textCoinsTransform.localScale = scale;
			}
		}
		else if (textCoinsState == FADE)
		{
			textCoinsTransform.localScale = textCoinsTransform.localScale - new Vector3(deltaTime, deltaTime, 0f);
			eCoinTransform.localScale = textCoinsTransform.localScale;
			Color color = textCoinsRenderer.material.color;
			color.a -= deltaTime * 1.25f;
			textCoinsRenderer.material.color = color;
			if (textCoinsTransform.localScale.x < 0f)
			{
				Vector3 scale = textCoinsTransform.localScale;
				scale.x = 0f;
				scale.y = 0f;
				textCoinsTransform.localScale = scale;
			}
			if (textCoinsTransform.localScale.x <= 0f && textCoinsTransform.localScale.y <= 0f)
			{
				showCoinsStat = false;
				textCoinsState = IDLE;
				textCoinsTransform.gameObject.SetActive(false);
				eCoinRenderer.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Resets run totals and scores. A hard clear (soft false) also disables this component and
	/// hides both counters and the coin icon. The current combo count is not reset here.
	/// </summary>
	public virtual void Clear(bool soft)
	{
		if (!soft)
		{
			base.enabled = false;
			if (textComboTransform != null)
			{
				textComboTransform.gameObject.SetActive(false);
			}
			if (textCoinsTransform != null)
			{
				textCoinsTransform.gameObject.SetActive(false);
			}
			if (eCoinRenderer != null)
			{
				eCoinRenderer.gameObject.SetActive(false);
			}
		}
		currentScore = (lastScore = 0f);
		combosCount = (maxHitComboCount = 0);
		enemiesKilledCount = (starsPickedCount = (coinsCollectedCount = 0));
		savedGirlsCount = (enemiesEatenCount = (enemiesBlastedCount = 0));
		lastCoinsCollectedCount = 0;
	}

	/// <summary>
	/// With generateCombo, each hit raises the combo count first and multiplies the score by it: a
	/// base of 10 on the third hit adds 30. The popup and timer reset only happen while LoopHandler
	/// is in the play/update state. Outside it, points are still added but comboTimer is not
	/// cleared. lastScore keeps the total from before this call.
	/// </summary>
	public static void ComputeScore(int score, bool generateCombo, Vector3 newPos)
	{
		if (generateCombo)
		{
			currentHitComboCount++;
			int comboScore = score * currentHitComboCount;
			lastScore = currentScore;
			currentScore += comboScore;
			if (LoopHandler.loopMainState == LoopHandler.PLAY_STATE && LoopHandler.loopSubState == LoopHandler.UPDATE_STATE)
			{
				comboTimer = 0f;
				showComboStat = true;
				textComboState = SCALE_DOWN;
				textComboTransform.gameObject.SetActive(true);
				Vector3 scale = textComboTransform.localScale;
				scale.x = END_X_SCALE;
				scale.y = END_Y_SCALE;
				textComboTransform.localScale = scale;
				Color color = textComboRenderer.material.color;
				color.a = 1f;
				textComboRenderer.material.color = color;
				Vector3 position = textComboTransform.position;
				// Only x and y come from newPos, so the text keeps its own depth.
				position.x = newPos.x;
				position.y = newPos.y;
				textComboTransform.position = position;
			}
		}
		else
		{
			lastScore = currentScore;
			currentScore += score;
		}
	}

	/// <summary>
	/// Restarts the coin counter's pop animation at full opacity where it already sits. It does
	/// nothing outside the play/update state.
	/// </summary>
	public static void ShowCoins()
	{
		if (LoopHandler.loopMainState == LoopHandler.PLAY_STATE && LoopHandler.loopSubState == LoopHandler.UPDATE_STATE)
		{
			coinsTimer = 0f;
			showCoinsStat = true;
			textCoinsState = SCALE_DOWN;
			textCoinsTransform.gameObject.SetActive(true);
			Vector3 scale = textCoinsTransform.localScale;
			scale.x = END_X_SCALE;
			scale.y = END_Y_SCALE;
			textCoinsTransform.localScale = scale;
			Color color = textCoinsRenderer.material.color;
			color.a = 1f;
			textCoinsRenderer.material.color = color;
		}
	}

	/// <summary>
	/// Closes the running combo at once, with the same counting as Update's timeout. It then sets
	/// FADE so a visible combo text fades out without the pop. The fade only runs if showComboStat
	/// is still true.
	/// </summary>
	public static void FlushComboStats()
	{
		if (currentHitComboCount > 0)
		{
			if (currentHitComboCount > 1)
			{
				combosCount++;
			}
			if (currentHitComboCount > maxHitComboCount)
			{
				maxHitComboCount = currentHitComboCount;
			}
		}
		comboTimer = 0f;
		currentHitComboCount = (lastHitComboCount = 0);
		textComboState = FADE;
	}

	public virtual void Main()
	{
	}
}
