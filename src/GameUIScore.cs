/*
 * Keeps the in-game score and coin labels as a singleton set in Awake and cleared on destroy.
 * Coins live in GlobalData, and the label mirrors that value. The score is local to the run and
 * only reaches bestScore through CommitScore.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class GameUIScore : MonoBehaviour
{
    public Text scoreText;
    public Text coinText;
    public GameObject coinEffect;
    int scoreNum = 0;

	public static GameUIScore Instance;
	void Awake () {
		Instance = this;
	}

	void OnDestroy () {
        Instance = null;
	}

    // Use this for initialization
    float scoreInitPos;
    void Start () {
        coinText.text = GlobalData.Instance.coinValue.ToString();
        // Stored so the bump in AddScore returns to the original height.
        scoreInitPos = scoreText.transform.localPosition.y;
	}

    public void ShowCoinEffect (Transform coin, bool isJump = false) {

        GameObject effect = Instantiate(coinEffect);

        effect.transform.SetParent(coin.parent);
        effect.transform.localScale = Vector3.one;
        effect.transform.localPosition = coin.localPosition;
        // With isJump, the effect moves to the coin's grandparent. SetParent keeps its world
        // position, so it no longer follows the coin's parent.
        if (isJump) {
            effect.transform.SetParent(effect.transform.parent.parent);
        }
    }

    public int GetScoreNum () {
        return scoreNum;
    }

    public void AddCoin () {
        GlobalData.Instance.coinValue++;
        coinText.text = GlobalData.Instance.coinValue.ToString();
        SoundMgr.Instance.PlaySound(SoundMgr.coinName);
    }

    public void AddScore () {
        scoreNum++;
        scoreText.text = scoreNum.ToString();
        // Bumps the label 20 units up over 0.15s, then back over 0.15s.
        scoreText.transform.DOLocalMoveY(scoreInitPos + 20, 0.15f).OnComplete(delegate {
            scoreText.transform.DOLocalMoveY(scoreInitPos, 0.15f).SetEase(Ease.Linear);
        }).SetEase(Ease.Linear);
        SoundMgr.Instance.PlaySound(SoundMgr.getScoreName);
    }

    public void CommitScore() {
        // bestScore only ever rises.
        if (scoreNum > GlobalData.Instance.bestScore) {
            GlobalData.Instance.bestScore = scoreNum;
        }
    }
}
