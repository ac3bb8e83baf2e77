/*
 * On Start, adds ten active copies of the image as children and sets the GridLayoutGroup to one
 * column per child, which puts every child in a single row. It then shifts the object 100000 units
 * along local x.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyRectTran : MonoBehaviour
{
    public Image image;

    GridLayoutGroup group;
    RectTransform rect;
    void Start()
    {
        group = GetComponent<GridLayoutGroup>();
        rect = GetComponent<RectTransform>();
        for (int i = 0; i < 10; i++)
        {
            if (image!=null)
            {
                Image img = Instantiate(image);
                img.transform.parent = this.transform;
              
                img.gameObject.SetActive(true);
            }
            
        }
        group.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
       
        // childCount also counts children that existed before Start, so three existing children
        // plus ten copies give thirteen columns.
        group.constraintCount = this.transform.childCount;
        rect.localPosition += new Vector3( 100000, 0, 0);
        
    }

  
}
