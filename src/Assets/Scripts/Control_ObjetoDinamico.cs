/*
 * Spawns pickups when the scene starts. It creates either one letter object at this object's
 * position, or copies of the diamond prefab laid out as a closed ring, a flat or sloped row, a
 * vertical column, an arch or a cross. The layout is chosen by tipoOrden and sized by the numeric
 * fields. Every copy is parented to this transform, so it moves and is destroyed with it. Start
 * does the spawning, and OnDrawGizmos draws similar layout maths as yellow spheres; both advance
 * the shared posActualX/posActualY offsets. When a letter is touched by the Player, its prefab
 * name goes to Control_Interfaz and the object is removed.
 */
using UnityEngine;

public class Control_ObjetoDinamico : MonoBehaviour {
	public bool isDiamante;
	public bool isLetra;
	public GameObject objDiamante;
	public GameObject objLetra;
	public enum opcion{Circulo,LinealH, LinealV, Arco, Cruz};
	/// <summary>
	/// Selects the layout Start builds for diamonds; each branch in Start tests one value, so only
	/// one layout is produced.
	/// </summary>
	public opcion tipoOrden;
	public float Distancia;
	public int CantidadLineal;
	public float inclinacion;
	public int AltoArco;
	public int TamañoCruz;

	/// <summary>
	/// Running offset from this object's position, advanced after each placed copy; Start relies on
	/// it starting at zero and OnDrawGizmos resets it before drawing.
	/// </summary>
	private float posActualX;
	private float posActualY;
	public float tamañoGizmo =0.3f;
	/// <summary>
	/// Gizmos draw only while this is false, which holds until Start runs and sets it true.
	/// </summary>
	private bool inPause;





	
	// Use this for initialization
	void Start () {
		// A letter takes priority: if isLetra is set, the diamond layouts are skipped entirely
		// because of the early return.
		inPause = true;
		if(isLetra){			
			GameObject instObj = (GameObject)Instantiate(objLetra);
			instObj.transform.parent = transform;
			instObj.transform.position = new Vector3(transform.position.x,transform.position.y, transform.position.z);
			return;
		}

		if(isDiamante){
			if(tipoOrden == opcion.Circulo){
				// The ring is built from a fixed two-step height, whatever Distancia is; this lone
				// copy sits at x+2, at the vertical centre line y-Distancia/2.
				int cantidadAlto = 2;
				GameObject instObj = (GameObject)Instantiate(objDiamante);
				instObj.transform.parent = transform;
				instObj.transform.position = new Vector3(transform.position.x+cantidadAlto,transform.position.y-Distancia/2,transform.position.z);

				// Rising left side: each step places a copy above at +posActualY and its mirror
				// below at -posActualY-1, i.e. reflected about y-0.5. With Distancia=1 this gives
				// (0,0)/(0,-1), then (0.8,1)/(0.8,-2).
				for(int i=0;i<cantidadAlto;i++){
					GameObject instObj1 = (GameObject)Instantiate(objDiamante);
					instObj1.transform.parent = transform;
					instObj1.transform.position = new Vector3(transform.position.x+posActualX,transform.position.y+posActualY,transform.position.z);
					GameObject instObj2 = (GameObject)Instantiate(objDiamante);
					instObj2.transform.parent = transform;
					instObj2.transform.position = new Vector3(transform.position.x+posActualX,transform.position.y-posActualY-1,transform.position.z);

					posActualY+=Distancia;
					posActualX += Distancia*0.8f;
				}

				// Top and bottom edge: x is stretched by 1.2 and y is lowered by 1-Distancia. With
				// Distancia=1, x goes 1.6 to 1.92 and y stays 2, so the pairs land at x 1.92 and
				// 2.92.
				posActualX = posActualX*1.2f;
				posActualY-=1-Distancia;
				GameObject instObj3 = (GameObject)Instantiate(objDiamante);
				instObj3.transform.parent = transform;
				instObj3.transform.position = new Vector3(transform.position.x+posActualX,transform.position.y+posActualY,transform.position.z);
				GameObject instObj4 = (GameObject)Instantiate(objDiamante);
				instObj4.transform.parent = transform;
				instObj4.transform.position = new Vector3(transform.position.x+posActualX,transform.position.y-posActualY-1,transform.position.z);
				posActualX+=Distancia;
				GameObject instObj5 = (GameObject)Instantiate(objDiamante);
				instObj5.transform.parent = transform;
				instObj5.transform.position = new Vector3(transform.position.x+posActualX,transform.position.y+posActualY,transform.position.z);
				GameObject instObj6 = (GameObject)Instantiate(objDiamante);
				instObj6.transform.parent = transform;
				instObj6.transform.position = new Vector3(transform.position.x+posActualX,transform.position.y-posActualY-1,transform.position.z);
				posActualX+=Distancia;

				// Drops y by 1-Distancia/2 before the falling right side; with Distancia=1, y goes
				// 2 to 1.5 and the pairs land at x 3.92 and 4.72. That gives 13 diamonds in all.
				posActualY-=1-Distancia/2;

				for(int j=cantidadAlto;j>0;j--){
					GameObject instObj1 = (GameObject)Instantiate(objDiamante);
					instObj1.transform.parent = transform;
					instObj1.transform.position = new Vector3(transform.position.x+posActualX,transform.position.y+posActualY,transform.position.z);
					GameObject instObj2 = (GameObject)Instantiate(objDiamante);
					instObj2.transform.parent = transform;
					instObj2.transform.position = new Vector3(transform.position.x+posActualX,transform.position.y-posActualY-1,transform.position.z);
					posActualY-=Distancia;
					posActualX += Distancia*0.8f;
				}

			}
			if(tipoOrden == opcion.LinealH){
			
				// Places CantidadLineal copies Distancia apart in x, climbing
				// Distancia*inclinacion per step. Distancia=2, inclinacion=0.5, CantidadLineal=3
				// gives offsets (0,0), (2,1), (4,2); zero or negative CantidadLineal places
				// nothing.
				for(int i=0;i<CantidadLineal;i++){
					GameObject instObj = (GameObject)Instantiate(objDiamante);
					instObj.transform.parent = transform;
					instObj.transform.position = new Vector3(transform.position.x+posActualX,transform.position.y+posActualY,transform.position.z);
					posActualX+=Distancia;
					
					if(inclinacion!=0){
						posActualY+=Distancia*inclinacion;
					}
				}
				
			}

			if(tipoOrden == opcion.LinealV){
				// Column of CantidadLineal copies straight up from this object, Distancia apart; x
				// is not offset.
				for(int i=0;i<CantidadLineal;i++){
					GameObject instObj = (GameObject)Instantiate(objDiamante);
					instObj.transform.parent = transform;
					instObj.transform.position = new Vector3(transform.position.x,transform.position.y+posActualY,transform.position.z);
					posActualY+=Distancia;
				}
				
			}
			
			if(tipoOrden == opcion.Arco){
				// An odd AltoArco is rounded up to the next even number, so AltoArco 3 and 4 both
				// give 4 rising steps.
				int altoArcoReal =0;
				if(AltoArco%2==0)
					altoArcoReal = AltoArco;
				if(AltoArco%2!=0)
					altoArcoReal = AltoArco+1;
				
				// Rising half: each copy steps Distancia right and up. With Distancia=1 and
				// altoArcoReal=4 the copies sit at (0,0) to (3,3).
				for(int i=0;i<altoArcoReal;i++){
					GameObject instObj = (GameObject)Instantiate(objDiamante);
					instObj.transform.parent = transform;
					instObj.transform.position = new Vector3(transform.position.x+posActualX,transform.position.y+posActualY,transform.position.z);
					posActualY+=Distancia;
					posActualX += Distancia;
				}
				
				
				
				// Falling half has one more copy than the rising half, so it starts at the peak
				// and ends back at height 0. Continuing the example, it runs (4,4), (5,3), …,
				// (8,0), giving 9 copies.
				for(int i = altoArcoReal+1;i>0;i--){
					GameObject instObj = (GameObject)Instantiate(objDiamante);
					instObj.transform.parent = transform;
					instObj.transform.position = new Vector3(transform.position.x+posActualX,transform.position.y+posActualY,transform.position.z);
					posActualY-=Distancia;
					posActualX += Distancia;
				}
				
			}
			if(tipoOrden == opcion.Cruz){
				// Starts both arms TamañoCruz units back from the centre; because each loop
				// increments before placing, the first copy lands one unit in.
				posActualX = posActualX - TamañoCruz;
				posActualY = posActualY - TamañoCruz;

				// Both parity branches give 2*TamañoCruz-1. TamañoCruz=3 gives 5 copies per arm at
				// offsets -2 to 2.
				float tamañoReal =0;
				if(TamañoCruz%2==0)
					tamañoReal = (TamañoCruz*2)-1;
				if(TamañoCruz%2!=0)
					tamañoReal = (TamañoCruz*2)-1;

				// Horizontal arm at this object's height, one world unit apart regardless of
				// Distancia.
				for(int i=0;i<tamañoReal;i++){
					GameObject instObj = (GameObject)Instantiate(objDiamante);
					instObj.transform.parent = transform;
					posActualX++;
					instObj.transform.position = new Vector3(transform.position.x+posActualX,transform.position.y,transform.position.z);


				}
				
				// Vertical arm at this object's x, using the same count and unit spacing as the
				// horizontal arm.
				for(int i=0;i<tamañoReal;i++){
					GameObject instObj = (GameObject)Instantiate(objDiamante);
					instObj.transform.parent = transform;
					posActualY++;
					instObj.transform.position = new Vector3(transform.position.x,transform.position.y+posActualY,transform.position.z);
				}
				
			}
			
		}
	
		
	}

	void OnTriggerEnter2D(Collider2D col){
		// Only letters react to touch, and only to objects tagged Player. The prefab's name, not
		// the clone's, is what is reported.
		if(isLetra && col.gameObject.tag == "Player"){
			Control_Interfaz.Asignar_Letra_Static(objLetra.name);
			Destroy(gameObject);
		}
	}

	void OnDrawGizmos(){
		if(inPause){
			return;
		}
		// Zeroed before drawing because these offsets are shared with Start's layout and advance
		// during every draw.
		posActualY = 0;
		posActualX = 0;
		Gizmos.color = Color.yellow;
		if(isLetra){
			Gizmos.DrawSphere(transform.position,0.5f);
			return;
		}
		
		if(isDiamante){
			if(tipoOrden == opcion.Circulo){
				int cantidadAlto = 2;
				Gizmos.DrawSphere(new Vector3(transform.position.x+cantidadAlto,transform.position.y-Distancia/2,transform.position.z),tamañoGizmo);

				for(int i=0;i<cantidadAlto;i++){
					Gizmos.DrawSphere(new Vector3(transform.position.x+posActualX,transform.position.y+posActualY,transform.position.z),tamañoGizmo);
					Gizmos.DrawSphere(new Vector3(transform.position.x+posActualX,transform.position.y-posActualY-1,transform.position.z),tamañoGizmo);
					
					posActualY+=Distancia;
					// Unlike Start, the x step here is Distancia squared, and the horizontal and
					// vertical layouts below run without checking isDiamante.
					posActualX += Distancia*Distancia;
				}
				
				posActualX = posActualX*1.2f;
				posActualY-=1-Distancia;
				Gizmos.DrawSphere(new Vector3(transform.position.x+posActualX,transform.position.y+posActualY,transform.position.z),tamañoGizmo);
				Gizmos.DrawSphere(new Vector3(transform.position.x+posActualX,transform.position.y-posActualY-1,transform.position.z),tamañoGizmo);
				posActualX+=Distancia;
				Gizmos.DrawSphere(new Vector3(transform.position.x+posActualX,transform.position.y+posActualY,transform.position.z),tamañoGizmo);
				Gizmos.DrawSphere(new Vector3(transform.position.x+posActualX,transform.position.y-posActualY-1,transform.position.z),tamañoGizmo);
				posActualX+=Distancia;
				
				posActualY-=1-Distancia/2;
				
				for(int i=cantidadAlto;i>0;i--){
					Gizmos.DrawSphere(new Vector3(transform.position.x+posActualX,transform.position.y+posActualY,transform.position.z),tamañoGizmo);
					Gizmos.DrawSphere(new Vector3(transform.position.x+posActualX,transform.position.y-posActualY-1,transform.position.z),tamañoGizmo);
					posActualY-=Distancia;
					posActualX += Distancia*Distancia;
				}
				
			}
			if(tipoOrden == opcion.LinealH){				
				
				for(int i=0;i<CantidadLineal;i++){
					Gizmos.DrawSphere(new Vector3(transform.position.x+posActualX,transform.position.y+posActualY,transform.position.z),tamañoGizmo);
					posActualX+=Distancia;
					
					if(inclinacion!=0){
						posActualY+=Distancia*inclinacion;
					}
				}
				
			}
			
		}
		
		if(tipoOrden == opcion.LinealV){
			for(int i=0;i<CantidadLineal;i++){
				Gizmos.DrawSphere(new Vector3(transform.position.x,transform.position.y+posActualY,transform.position.z),tamañoGizmo);
				posActualY+=Distancia;
			}
			
		}
		
		if(tipoOrden == opcion.Arco){
			int altoArcoReal =0;
			if(AltoArco%2==0)
				altoArcoReal = AltoArco;
			if(AltoArco%2!=0)
				altoArcoReal = AltoArco+1;
			
			for(int i=0;i<altoArcoReal;i++){
				Gizmos.DrawSphere(new Vector3(transform.position.x+posActualX,transform.position.y+posActualY,transform.position.z),tamañoGizmo);
				posActualY+=Distancia;
				posActualX += Distancia;
			}
			
			
			
			for(int i = altoArcoReal+1;i>0;i--){
				Gizmos.DrawSphere(new Vector3(transform.position.x+posActualX,transform.position.y+posActualY,transform.position.z),tamañoGizmo);
				posActualY-=Distancia;
				posActualX += Distancia;
			}
			
		}
		// Same cross layout as Start: 2*TamañoCruz-1 spheres per arm, one unit apart, centred on
		// this object.
		if(tipoOrden == opcion.Cruz){
			posActualX = posActualX - TamañoCruz;
			posActualY = posActualY - TamañoCruz;
			
			float tamañoReal =0;
			if(TamañoCruz%2==0)
				tamañoReal = (TamañoCruz*2)-1;
			if(TamañoCruz%2!=0)
				tamañoReal = (TamañoCruz*2)-1;
			
			for(int i=0;i<tamañoReal;i++){
				posActualX++;
				Gizmos.DrawSphere(new Vector3(transform.position.x+posActualX,transform.position.y,transform.position.z),tamañoGizmo);
			}
			
			for(int i=0;i<tamañoReal;i++){
				posActualY++;
				Gizmos.DrawSphere(new Vector3(transform.position.x,transform.position.y+posActualY,transform.position.z),tamañoGizmo);
			}
			
		}
		
		
	}
}
