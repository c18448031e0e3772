/*
 * Runs a timed arrow-key minigame. A left click calls Attack, which starts AttackCorroutine only
 * when no round is active. The round spawns n_slots random-key slots, then each frame judges the
 * front slot against input until maxTime runs out. Finally it destroys the slots and shows the
 * score. slots is the queue of unanswered slots. slotsReference keeps every spawned slot for
 * cleanup and, while non-empty, marks a round in progress.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//Requires:
//Nada
public class AttackSystem : MonoBehaviour
{
    #region Static
    private static AttackSystem instance;
    public static AttackSystem MyInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<AttackSystem>();
            }
            return instance;
        }
    }
    #endregion

    //1.Teclas y Slots con su Queue
    [SerializeField] private float maxTime = 2f;
    public Sprite[] keyboardSprites;
    [SerializeField] private GameObject attackSlotPf;
    /// <summary>
    /// Slots leave this queue as they are judged, in spawn order.
    /// </summary>
    private Queue<AttackSlot> slots = new Queue<AttackSlot>();
    private List<AttackSlot> slotsReference = new List<AttackSlot>();

    [SerializeField] private Fadeable panel;

    [SerializeField] private Slider countdownSlider;

    [SerializeField] private GameObject slotsObj;

    [SerializeField] private int n_slots;

    private float counter;

    [SerializeField] private TMP_Text points;
    private int correctSlots;


    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Clicks during a round are ignored because Attack checks slotsReference.
        GameTools.MyInstance.KeyPressedAction(KeyCode.Mouse0, () => Attack(), null);
    }

    IEnumerator AttackCorroutine()
    {
        Debug.Log("Ataque empezado");
        panel.FadeInstantly();
        // The counter restarts at maxTime each round and the slider maximum matches it. For
        // example, maxTime 2 at about 60 frames per second gives roughly 120 loop iterations.
        counter = maxTime;
        countdownSlider.maxValue = maxTime;
        SpawnSlots(n_slots);
        //Empezamos el juego, mientras no se acabe el tiempo, seguiremos
        while (counter >= 0)
        {
            //Cambiamos el tiempo restante
            countdownSlider.value = counter;
            counter -= Time.deltaTime;

            // Once every slot is judged the queue is empty, but the loop keeps running until the
            // time is up.
            if (slots.Count > 0)
            {
                // Both callbacks colour the front slot via Peek before Dequeue, so each slot is
                // judged exactly once, whether correct or not.
                GameTools.MyInstance.KeyPressedAction(slots.Peek().code, () =>
                {
                    slots.Peek().Correct();
                    // correctSlots is not reset in this class, so the score adds up across rounds.
                    correctSlots++;
                    slots.Dequeue();
                }, () =>
                {
                    slots.Peek().Incorrect();
                    slots.Dequeue();
                });
            }


            yield return null;
        }

        //Destruimos todos los slots
        foreach (AttackSlot slot in slotsReference)
        {
            Destroy(slot.gameObject);
        }
        //Borramos los datos de los slots
        slotsReference.Clear();
        // Emptying slotsReference is what lets Attack start another round.
        slots.Clear();

        //Volvemos al estado normal
        panel.FadeInstantly();

        UpdateText();
    }

    public void UpdateText()
    {
        // Each correct slot is worth 100, so 3 correct gives "Puntuacion: 300".
        int minPuntos = correctSlots * 100;
        points.text = "Puntuacion: " + minPuntos;
    }

    public void Attack()
    {
        if (slotsReference.Count == 0)
        {
            StartCoroutine(AttackCorroutine());
        }
    }

    /// <summary>
    /// Slots are enqueued in creation order, so the player must answer them in the order they are
    /// spawned under slotsObj.
    /// </summary>
    public void SpawnSlots(int number)
    {
        for (int i = 0; i < number; i++)
        {
            //instanciamos un slot y lo añadimos a sus sitios
            GameObject obj = GameTools.MyInstance.InstantiateObject(attackSlotPf, slotsObj.transform);
            AssignKeyType(obj.GetComponent<AttackSlot>());
            // The name comes from the key, for example "UpArrow Slot".
            obj.name = obj.GetComponent<AttackSlot>().code.ToString() + " Slot";
            slots.Enqueue(obj.GetComponent<AttackSlot>());
            slotsReference.Add(obj.GetComponent<AttackSlot>());
        }
    }

    public void AssignKeyType(AttackSlot slot)
    {
        // Integer Random.Range excludes the upper bound, giving 0 to 3. keyboardSprites needs at
        // least four sprites, ordered down, up, left, right to match the switch.
        int value = Random.Range(0, 4);
        slot.GetComponent<Image>().sprite = keyboardSprites[value];

        switch (value)
        {
            case 0:
                slot.code = KeyCode.DownArrow;
                break;
            case 1:
                slot.code = KeyCode.UpArrow;
                break;
            case 2:
                slot.code = KeyCode.LeftArrow;
                break;
            case 3:
                slot.code = KeyCode.RightArrow;
                break;
        }
    }
}
