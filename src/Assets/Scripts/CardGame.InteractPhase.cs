/*
 * Hides the green arrow and order text on the status panels of up to three player and three enemy
 * card slots, then starts the interact coroutine. hideOrder handles each slot in turn. It skips a
 * slot whose card entity field is null or whose pointCreation child holds no
 * pnlCharacterStatus(Clone) panel. interactPhase calls hideOrder before StartCoroutine, so the
 * markers are already hidden when interact begins.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;

public partial class CardGame : MonoBehaviour
{

    /// <summary>
    /// The six blocks differ only in which entity field and cube they read. A slot with a non-null
    /// entity must have a pointCreation child, because that lookup is not null-checked.
    /// </summary>
    public void hideOrder()
    {
        if (cardEntityP1 != null)
        {
            // Unity names an instantiated prefab with a "(Clone)" suffix, so this finds the panel
            // instance created under pointCreation. Find returns null when no panel exists yet.
            Transform cubeCardPlayerChild1 = cubeCardPlayer1.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (cubeCardPlayerChild1 != null)
            {
                GameObject cubeCardPlayerChildGrandChild1 = cubeCardPlayerChild1.gameObject;

                // The panel must contain children named iconArrowGreen and txtOrder. They are
                // deactivated rather than destroyed, so other code can show them again by
                // reactivating them.
                cubeCardPlayerChildGrandChild1.GetComponent<Transform>().Find("iconArrowGreen").gameObject.SetActive(false);
                cubeCardPlayerChildGrandChild1.GetComponent<Transform>().Find("txtOrder").gameObject.SetActive(false);
            }
        }

        // Same steps as the first player slot, for the second.
        if (cardEntityP2 != null)
        {
            Transform cubeCardPlayerChild2 = cubeCardPlayer2.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (cubeCardPlayerChild2 != null)
            {
                GameObject cubeCardPlayerChildGrandChild2 = cubeCardPlayerChild2.gameObject;

                cubeCardPlayerChildGrandChild2.GetComponent<Transform>().Find("iconArrowGreen").gameObject.SetActive(false);

                cubeCardPlayerChildGrandChild2.GetComponent<Transform>().Find("txtOrder").gameObject.SetActive(false);
            }
        }


        // Same steps for the third player slot.
        if (cardEntityP3 != null)
        {
            Transform cubeCardPlayerChild3 = cubeCardPlayer3.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (cubeCardPlayerChild3 != null)
            {
                GameObject cubeCardPlayerChildGrandChild3 = cubeCardPlayerChild3.gameObject;

                cubeCardPlayerChildGrandChild3.GetComponent<Transform>().Find("iconArrowGreen").gameObject.SetActive(false);
                cubeCardPlayerChildGrandChild3.GetComponent<Transform>().Find("txtOrder").gameObject.SetActive(false);
            }

        }



        // Enemy slots use identically named children under their own cubes.
        if (cardEntityE1 != null)
        {
            Transform cubeCardEnemyChild1 = cubeCardEnemy1.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (cubeCardEnemyChild1 != null)
            {
                GameObject cubeCardEnemyChildGrandChild1 = cubeCardEnemyChild1.gameObject;

                cubeCardEnemyChildGrandChild1.GetComponent<Transform>().Find("iconArrowGreen").gameObject.SetActive(false);
                cubeCardEnemyChildGrandChild1.GetComponent<Transform>().Find("txtOrder").gameObject.SetActive(false);
            }
        }

        if (cardEntityE2 != null)
        {
            Transform cubeCardEnemyChild2 = cubeCardEnemy2.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (cubeCardEnemyChild2 != null)
            {
                GameObject cubeCardEnemyChildGrandChild2 = cubeCardEnemyChild2.gameObject;

                cubeCardEnemyChildGrandChild2.GetComponent<Transform>().Find("iconArrowGreen").gameObject.SetActive(false);
                cubeCardEnemyChildGrandChild2.GetComponent<Transform>().Find("txtOrder").gameObject.SetActive(false);
            }
        }

        if (cardEntityE3 != null)
        {
            Transform cubeCardEnemyChild3 = cubeCardEnemy3.transform.Find("pointCreation").gameObject.transform.Find("pnlCharacterStatus(Clone)");

            if (cubeCardEnemyChild3 != null)
            {
                GameObject cubeCardEnemyChildGrandChild3 = cubeCardEnemyChild3.gameObject;

                cubeCardEnemyChildGrandChild3.GetComponent<Transform>().Find("iconArrowGreen").gameObject.SetActive(false);
                cubeCardEnemyChildGrandChild3.GetComponent<Transform>().Find("txtOrder").gameObject.SetActive(false);
            }
        }
    }

    private void interactPhase()
    {
        // Hiding runs first, so no stale order marker is visible once the interaction starts.
        hideOrder();

        // The call returns as soon as interact yields for the first time, and the coroutine
        // continues over later frames.
        StartCoroutine(interact());
    }

}
