/*
 * Tracks the soldier count and runs timed events when the story enters particular states. Each
 * frame, Update rerolls both luck values, reads the current state from the TheGame component and
 * matches it by asset name. A match starts a coroutine and clears TheGame.control. While a
 * coroutine waits, TheGame.canwego is false, which holds story input in TheGame until the
 * coroutine finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Stats : MonoBehaviour
{
    /// <summary>
    /// Both luck values are rerolled every frame in Update. The player gets 3 to 5 and the enemy 1
    /// to 5, because the integer Random.Range excludes its upper bound.
    /// </summary>
    private int yourLuck;
    private int enemyLuck;
    private TheGame thegame;
    private int soldierCount;
    public Text soldierText;
    private int addingSoldier;
    public Text enemyText;
    public int enemyCount;
    private State currentState;
    private bool wolf;
    public int getsoldierCount
    {
        get
        {
            return soldierCount;
        }
    }
    void Start()
    {
        soldierCount = 0;
        // GetComponent requires TheGame on the same GameObject, since Update dereferences thegame
        // every frame.
        thegame = gameObject.GetComponent<TheGame>();
        wolf = false;
    }
    void Update()
    {
        yourLuck = Random.Range(3, 6);
        enemyLuck = Random.Range(1, 6);
        currentState = thegame.getState;
        checkSituations();
    }
    private void setsoldierText(int soldierCount)
    {
        soldierText.text = "Soldier: " + soldierCount;
    }
    private void setenemyText(int enemy)
    {
        enemyText.text = "Enemy: " + enemy;
    }
    /// <summary>
    /// Every branch requires thegame.control, which TheGame sets on each key-driven move. Clearing
    /// it right after starting the coroutine keeps the event from restarting on later frames while
    /// the state is unchanged. Matching uses the State asset's name, so renaming an asset detaches
    /// its event.
    /// </summary>
    private void checkSituations()
    {

        if (currentState.name == "1.2" && thegame.control)
        {
            addingSoldier = Random.Range(6, 9);
            StartCoroutine(waitingAddingTime(addingSoldier));
            thegame.control = false;
        }
        if (currentState.name == "Kurt Savaşı." && thegame.control)
        {

            StartCoroutine(battleEnemy(4));
            thegame.control = false;
        }

        if (currentState.name == "1.1" && thegame.control)
        {
            StartCoroutine(waitingAddingTime(4));
            thegame.control = false;
        }
        if (currentState.name == "Han Savaşı" && thegame.control)
        {
            StartCoroutine(battleEnemy(5));
            thegame.control = false;
        }
        if (currentState.name == "3.1" && thegame.control)
        {
            addingSoldier = Random.Range(4, 9);
            StartCoroutine(waitingAddingTime(addingSoldier));
            thegame.control = false;
        }
        if (currentState.name == "Kurt 1." && thegame.control)
        {
            wolf = true;
            thegame.control = false;
        }

        if (currentState.name == "Kamp Savaşı Kurtlu" && thegame.control)
        {
            StartCoroutine(battleEnemy(3));
            thegame.control = false;
        }
        if (currentState.name == "Kamp Savaşı" && thegame.control)
        {
            StartCoroutine(battleEnemy(6));
            thegame.control = false;
        }
        if (currentState.name == "9.2" && thegame.control)
        {
            StartCoroutine(waitingKillingSoldier(Random.Range(2, 3)));
            thegame.control = false;
        }
        if (currentState.name == "12.1" && thegame.control)
        {
            StartCoroutine(battleEnemy(2));
            thegame.control = false;
        }
        if (currentState.name == "15" && thegame.control)
        {
            StartCoroutine(battleEnemy(2));
            thegame.control = false;
        }
        if (currentState.name == "17" && thegame.control)
        {
            StartCoroutine(waitingAddingTime(30));
            thegame.control = false;
        }
        if (currentState.name == "17.1" && thegame.control)
        {
            StartCoroutine(waitingAddingTime(15));
            thegame.control = false;
        }
        if (currentState.name == "Büyük Savaş" && thegame.control)
        {
            StartCoroutine(battleEnemy(25));
            thegame.control = false;
        }
        // This branch leaves control set, so the quit key keeps being checked on every frame while
        // this state is current.
        if (currentState.name == "23" && thegame.control && Input.GetKeyDown(KeyCode.Alpha1))
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Fights one round every 0.7 s until either side reaches zero. Each round reads whatever luck
    /// values the latest Update rolled. The higher roll costs the other side one, and a tie costs
    /// nobody. Example: with yourLuck 4 and enemyLuck 2, enemy drops from 4 to 3.
    /// </summary>
    IEnumerator battleEnemy(int enemy)
    {
        thegame.canwego = false;
        enemyText.enabled = true;
        enemyText.text = enemy + " düşmanla karşılaştın";
        yield return new WaitForSeconds(0.7f);
        while (enemy > 0 && soldierCount > 0)
        {
            if (yourLuck > enemyLuck)
            {

                enemy--;


            }
            else if (yourLuck < enemyLuck)
            {


                soldierCount--;

            }
            setsoldierText(soldierCount);
            setenemyText(enemy);
            yield return new WaitForSeconds(0.7f);
        }
        // This branch is also reached when the count was already zero and the loop never ran.
        // Because canwego stays false here, the story stays frozen until the quit.
        if (soldierCount == 0)
        {
            Debug.Log("A");
            thegame.getText.text = "BÜTÜN ASKERLERİN ÖLDÜ";
            thegame.getText.fontSize = 40;
            yield return new WaitForSeconds(2f);
            Application.Quit();
            yield break;

        }
        enemyText.enabled = false;
        thegame.canwego = true;

    }
    /// <summary>
    /// The soldiers are added only after the one-second wait, so the Text first shows the added
    /// amount and then the new total.
    /// </summary>
    IEnumerator waitingAddingTime(int soldier)
    {
        thegame.canwego = false;
        soldierText.text = soldier + " asker eklendi.";
        yield return new WaitForSeconds(1f);
        soldierCount += soldier;
        setsoldierText(soldierCount);
        thegame.canwego = true;
    }
    IEnumerator waitingKillingSoldier(int soldier)
    {
        thegame.canwego = false;
        soldierText.text = soldier + " askerin öldü.";
        yield return new WaitForSeconds(1f);
        soldierCount -= soldier;
        // Only a negative result is lifted to 2, while landing exactly on zero stays zero.
        // Example: 1 soldier minus 2 gives -1, which is reset to 2.
        if (soldierCount < 0)
        {
            soldierText.text = "Ama şanslısın ki 2 askerin sağ kalmayı başardı.";
            yield return new WaitForSeconds(1f);
            soldierCount = 2;
        }
        setsoldierText(soldierCount);
        thegame.canwego = true;
    }
}
