/*
 * Fills one history row from a JSON record. It sets the count label, then takes the andar_card,
 * bahar_card and last fields, which hold JSON text, and parses each into an object keyed by
 * numeric position. Each show method collects the keys as integers, insertion-sorts them in
 * ascending order, and assigns the sprite "cards/<value>" from Resources to the matching slot in
 * that order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SimpleJSON;
public class cardDetail : MonoBehaviour {

    public GameObject Bahar;
    public GameObject Andar;
    public GameObject[] last;
    public GameObject HistoryCount;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void UpdateCell(JSONNode n,int count)
    {
        HistoryCount.GetComponent<Text>().text = "" + count;
        // Each field is converted to a string and parsed again, because it carries nested JSON
        // text rather than an object.
        showAndarCard(JSON.Parse(n["andar_card"]));
        showBaharCard(JSON.Parse(n["bahar_card"]));
        showLastCard(JSON.Parse(n["last"]));
    }
    public void showAndarCard(JSONNode cards)
    {
        print("showAndarCard " + (string)cards);
        // The cast throws InvalidCastException unless the parsed node is a JSONClass.
        JSONClass cardsByPosition = (JSONClass)cards;
        int[] positions = new int[cardsByPosition.Count];
        int count = 0;
        foreach (KeyValuePair<string, JSONNode> pair in cardsByPosition)
        {
            // int.Parse throws FormatException on any key that isn't numeric.
            positions[count++] = int.Parse(pair.Key);
        }
        // Insertion Sort
        for (int i = 1; i < positions.Length; i++)
        {
            // The sort is numeric, so keys "10","2","1" become 1,2,10, whereas string order would
            // put "10" before "2".
            int temp = positions[i];
            int j = i - 1;
            while (j >= 0 && positions[j] > temp)
            {
                positions[j + 1] = positions[j];
                j = j - 1;
            }
            positions[j + 1] = temp;
        }
        for (int i = 0; i < positions.Length; i++)
        {
            print("sort " + positions[i] + "  : " + (string)cardsByPosition[positions[i].ToString()]);
            // The i-th child gets the card at the i-th smallest position; Andar needs at least
            // Count children, or GetChild throws.
            Andar.transform.GetChild(i).transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("cards/" + (string)cardsByPosition[positions[i].ToString()]);
        }

    }
    public void showBaharCard(JSONNode cards)
    {
        JSONClass cardsByPosition = (JSONClass)cards;
        int[] positions = new int[cardsByPosition.Count];
        int count = 0;
        foreach (KeyValuePair<string, JSONNode> pair in cardsByPosition)
        {
            positions[count++] = int.Parse(pair.Key);
        }
        // Insertion Sort
        for (int i = 1; i < positions.Length; i++)
        {
            int temp = positions[i];
            int j = i - 1;
            while (j >= 0 && positions[j] > temp)
            {
                positions[j + 1] = positions[j];
                j = j - 1;
            }
            positions[j + 1] = temp;
        }
        for (int i = 0; i < positions.Length; i++)
        {
            print("sort " + positions[i] + "  : " + (string)cardsByPosition[positions[i].ToString()]);
            // Bahar likewise needs at least as many children as there are cards.
            Bahar.transform.GetChild(i).transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("cards/" + (string)cardsByPosition[positions[i].ToString()]);
        }
        
    }

    public void showLastCard(JSONNode cards)
    {
        JSONClass cardsByPosition = (JSONClass)cards;
        int[] positions = new int[cardsByPosition.Count];
        int count = 0;
        foreach (KeyValuePair<string, JSONNode> pair in cardsByPosition)
        {
            positions[count++] = int.Parse(pair.Key);
        }
        // Insertion Sort
        for (int i = 1; i < positions.Length; i++)
        {
            int temp = positions[i];
            int j = i - 1;
            while (j >= 0 && positions[j] > temp)
            {
                positions[j + 1] = positions[j];
                j = j - 1;
            }
            positions[j + 1] = temp;
        }
        for (int i = 0; i < positions.Length; i++)
        {
            print("sort " + positions[i] + "  : " + (string)cardsByPosition[positions[i].ToString()]);
            // The last array must hold at least Count elements, or indexing throws.
            last[i].transform.GetComponent<Image>().sprite = Resources.Load<Sprite>("cards/" + (string)cardsByPosition[positions[i].ToString()]);
        }
    }
}
