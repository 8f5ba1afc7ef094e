using UnityEngine;

/// This script shows how to rotate each GUI element

[System.Serializable]
public class ExampleRotateMatrixes /* "example_rotate_matrixes.js" */ : MonoBehaviour {

	public ImageDisplay[] imgDs = new ImageDisplay[3];

	public virtual void Update ()  {
		foreach (var imgD in imgDs)
			imgD.matrixAngle += (Time.deltaTime * 10f);
	}
}
