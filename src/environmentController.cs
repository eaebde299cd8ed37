/*
 * Randomly rearranges scenery. Each pone method draws distinct numbered spawner children under
 * this transform and moves its tree, bush, mushroom or rock objects onto them in draw order.
 * Enviroment runs all four in sequence; nothing in this class calls it. The found and randomnumber
 * fields are shared scratch state, reset on every draw.
 */
using UnityEngine;

public class environmentController : MonoBehaviour {
	
	/// <summary>
	/// arbol1 to arbol15 are moved in the order their spawner numbers are drawn, one per distinct
	/// draw, matching cantidadArboles.
	/// </summary>
	public Transform arbol1;
	public Transform arbol2;
	public Transform arbol3;
	public Transform arbol4;
	public Transform arbol5;
	public Transform arbol6;
	public Transform arbol7;
	public Transform arbol8;
	public Transform arbol9;
	public Transform arbol10;
	public Transform arbol11;
	public Transform arbol12;
	public Transform arbol13;
	public Transform arbol14;
	public Transform arbol15;
	
	/// <summary>
	/// bush1 to bush18 match cantidadBushes; each receives the position of one distinct bush
	/// spawner.
	/// </summary>
	public Transform bush1;
	public Transform bush2;
	public Transform bush3;
	public Transform bush4;
	public Transform bush5;
	public Transform bush6;
	public Transform bush7;
	public Transform bush8;
	public Transform bush9;
	public Transform bush10;
	public Transform bush11;
	public Transform bush12;
	public Transform bush13;
	public Transform bush14;
	public Transform bush15;
	public Transform bush16;
	public Transform bush17;
	public Transform bush18;

	
	/// <summary>
	/// hongo1 to hongo6 match cantidadHongos.
	/// </summary>
	public Transform hongo1;
	public Transform hongo2;
	public Transform hongo3;
	public Transform hongo4;
	public Transform hongo5;
	public Transform hongo6;
	
	/// <summary>
	/// rock1 to rock4 match cantidadRocas.
	/// </summary>
	public Transform rock1;
	public Transform rock2;
	public Transform rock3;
	public Transform rock4;
	
	
	
	/// <summary>
	/// found and randomnumber are set afresh before each duplicate check, so no method depends on
	/// values left by another.
	/// </summary>
	private bool found=false;
	/// <summary>
	/// Each cantidad must not exceed its spawner count, or the while loop can never gather enough
	/// distinct numbers and never ends. Here it places 15 trees among 20 spawners.
	/// </summary>
	private int cantidadArboles = 15;
	/// <summary>
	/// Draws cover 1 to spawnerArboles inclusive, so children arbol1 through arbol20 must exist
	/// under arbolSpawners.
	/// </summary>
	private int spawnerArboles = 20;
	
	private int cantidadBushes = 18;
	private int spawnerBushes = 25;
	
	private int cantidadHongos = 6;
	private int spawnerHongos = 9;
	
	private int cantidadRocas = 4;
	private int spawnerRocas = 8;
	
	private int randomnumber;
	
	
	/// <summary>
	/// Trees, bushes, mushrooms and rocks are placed independently; the order only affects the
	/// random sequence each one consumes.
	/// </summary>
	public virtual void Enviroment (){
		ponerArboles();
		ponerBushes();
		ponerHongos();
		ponerRocas();
	}
	
	public virtual void ponerRocas(){
		// The array holds boxed ints, and object.Equals compares them by value, so a repeated draw
		// is recognised as a duplicate.
		UnityScript.Lang.Array numeros = new UnityScript.Lang.Array();
		int i = 1;
		//poner los numeros:
		while(numeros.length<cantidadRocas)
		{
			// The int overload excludes its maximum, so the +1 makes spawnerRocas reachable: draws
			// range over 1 to 8.
			randomnumber = Random.Range(1,spawnerRocas+1);
			found=false;
			// A linear scan of the numbers already taken decides whether this draw is new.
			for (int n=0; n<numeros.length; n++)
			{
				if (object.Equals(numeros[n], randomnumber))
				{
					found=true;
					break;
				}
			}
			
			// Only new numbers advance i, so duplicates are simply redrawn. For example, draws 3,
			// 3, 7 send rock1 to roca3, skip the second 3, and send rock2 to roca7.
			if(!found)
			{
				numeros.push(randomnumber);
				// Find returns null for a missing child, and reading aux.position would then
				// throw.
				Transform aux = transform.Find("rockSpawners/roca" + randomnumber);
				if(1==i){ rock1.position = (aux.position); }
				else if(2==i){ rock2.position = (aux.position);}
				else if(3==i){ rock3.position = (aux.position);}
				else if(4==i){ rock4.position = (aux.position);}
				i++;
			}
		}
	}
	
	public virtual void ponerHongos(){
		UnityScript.Lang.Array numeros = new UnityScript.Lang.Array();
		int i = 1;
		//poner los numeros:
		while(numeros.length<cantidadHongos)
		{
			// Mushroom draws range over 1 to 9 inclusive.
			randomnumber = Random.Range(1,spawnerHongos+1);
			found=false;
			for (int n=0; n<numeros.length; n++)
			{
				if (object.Equals(numeros[n], randomnumber))
				{
					found=true;
					break;
				}
			}
			
			if(!found)
			{
				numeros.push(randomnumber);
				// Spawner children are expected as mushSpawners/hongo1 through hongo9.
				Transform aux = transform.Find("mushSpawners/hongo" + randomnumber);
				if(1==i){ hongo1.position = (aux.position); }
				else if(2==i){ hongo2.position = (aux.position);}
				else if(3==i){ hongo3.position = (aux.position);}
				else if(4==i){ hongo4.position = (aux.position);}
				else if(5==i){ hongo5.position = (aux.position);}
				else if(6==i){ hongo6.position = (aux.position);}
				// The loop ends after six distinct draws out of nine spawners.
				i++;
			}
		}
	}
	
	public virtual void ponerBushes(){
		UnityScript.Lang.Array numeros = new UnityScript.Lang.Array();
		int i = 1;
		//poner los numeros:
		while(numeros.length<cantidadBushes)
		{
			// Bush draws range over 1 to 25 inclusive.
			randomnumber = Random.Range(1,spawnerBushes+1);
			found=false;
			for (int n=0; n<numeros.length; n++)
			{
				if (object.Equals(numeros[n], randomnumber))
				{
					found=true;
					break;
				}
			}
			
			if(!found)
			{
				numeros.push(randomnumber);
				// Spawner children are expected as bushSpawners/bush1 through bush25.
				Transform aux = transform.Find("bushSpawners/bush" + randomnumber);
				if(1==i){ bush1.position = (aux.position); }
				else if(2==i){ bush2.position = (aux.position);}
				else if(3==i){ bush3.position = (aux.position);}
				else if(4==i){ bush4.position = (aux.position);}
				else if(5==i){ bush5.position = (aux.position);}
				else if(6==i){ bush6.position = (aux.position);}
				else if(7==i){ bush7.position = (aux.position);}
				else if(8==i){ bush8.position = (aux.position);}
				else if(9==i){ bush9.position = (aux.position);}
				else if(10==i){ bush10.position = (aux.position);}
				else if(11==i){ bush11.position = (aux.position);}
				else if(12==i){ bush12.position = (aux.position);}
				else if(13==i){ bush13.position = (aux.position);}
				else if(14==i){ bush14.position = (aux.position);}
				else if(15==i){ bush15.position = (aux.position);}
				else if(16==i){ bush16.position = (aux.position);}
				else if(17==i){ bush17.position = (aux.position);}
				else if(18==i){ bush18.position = (aux.position);}
				// Later picks need more retries: for the last bush, 17 numbers are taken, so each
				// draw succeeds with probability 8/25.
				i++;
			}
		}
	}
	
	public virtual void ponerArboles(){
		UnityScript.Lang.Array numeros = new UnityScript.Lang.Array();
		int i = 1;
		//poner los numeros:
		while(numeros.length<cantidadArboles)
		{
			// Tree draws range over 1 to 20 inclusive.
			randomnumber = Random.Range(1,spawnerArboles+1);
			found=false;
			for (int n=0; n<numeros.length; n++)
			{
				if (object.Equals(numeros[n], randomnumber))
				{
					found=true;
					break;
				}
			}
			
			if(!found)
			{
				numeros.push(randomnumber);
				// Spawner children are expected as arbolSpawners/arbol1 through arbol20.
				Transform aux = transform.Find("arbolSpawners/arbol" + randomnumber);
				if(1==i){ arbol1.position = (aux.position); }
				else if(2==i){ arbol2.position = (aux.position);}
				else if(3==i){ arbol3.position = (aux.position);}
				else if(4==i){ arbol4.position = (aux.position);}
				else if(5==i){ arbol5.position = (aux.position);}
				else if(6==i){ arbol6.position = (aux.position);}
				else if(7==i){ arbol7.position = (aux.position);}
				else if(8==i){ arbol8.position = (aux.position);}
				else if(9==i){ arbol9.position = (aux.position);}
				else if(10==i){ arbol10.position = (aux.position);}
				else if(11==i){ arbol11.position = (aux.position);}
				else if(12==i){ arbol12.position = (aux.position);}
				else if(13==i){ arbol13.position = (aux.position);}
				else if(14==i){ arbol14.position = (aux.position);}
				else if(15==i){ arbol15.position = (aux.position);}
				// The loop stops once 15 distinct trees have been placed.
				i++;
			}
		}
	}
}
