/*
 * Lets UI callbacks drive panel animations by turning a bool into playing or rewinding a named
 * EMSimpleMotion motion on the same GameObject. Each method fetches the component on every call,
 * so the object must carry one, and the names must match motions defined on it.
 */
using UnityEngine;

public class notifierAnimPanneaux : MonoBehaviour {

	/// <summary>
	/// True plays "Motion1-off" forward and false rewinds it, so one toggle can both open and close
	/// the same motion.
	/// </summary>
	public void lancerAnim(bool toto){
		if(!toto)
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion ("Motion1-off");
		else
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion ("Motion1-off");
	}

	/// <summary>
	/// The mapping is inverted here: true rewinds "Motion2-on" and false plays it, as in
	/// lancerAnim3.
	/// </summary>
	public void lancerAnimAutres(bool toto){
		if(toto)
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion ("Motion2-on");
		else
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion ("Motion2-on");
	}

	/// <summary>
	/// "Motion-1-off" differs from the "Motion1-off" used by lancerAnim, so the two methods drive
	/// separate motions.
	/// </summary>
	public void lancerAnimOff(bool toto){
		if(toto)
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion ("Motion-1-off");
		else
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion ("Motion-1-off");

	}
	/// <summary>
	/// Both motions are reset before one is played, so the chosen one starts from its beginning
	/// even if the other ran last. False plays "Motion2-retour" and true plays "Motion2-masquer".
	/// </summary>
	public void masquerEtape2(bool toto){
        gameObject.GetComponent<EMSimpleMotion>().Reset("Motion2-retour");
        gameObject.GetComponent<EMSimpleMotion>().Reset("Motion2-masquer");
        if (!toto)
            gameObject.GetComponent<EMSimpleMotion>().PlayMotion("Motion2-retour");
        else
            gameObject.GetComponent<EMSimpleMotion>().PlayMotion("Motion2-masquer");
	}

	public void lancerAnimOff2(bool toto){
		if(toto)
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion ("Motion-2-off");
		else
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion ("Motion-2-off");
	}

	public void lancerAnim3(bool toto){
		if(toto)
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion ("Motion3-on");
		else
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion ("Motion3-on");
	}

	/// <summary>
	/// Each ouvrirPanneau method follows one pattern: true plays the motion named after the panel
	/// number, and false rewinds it.
	/// </summary>
	public void ouvrirPanneau11(bool toto){
		if(toto)
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion ("MotionP1-1");
		else
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion ("MotionP1-1");
	}
	
	public void ouvrirPanneau12(bool toto){
		if(toto)
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion ("MotionP1-2");
		else
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion ("MotionP1-2");
	}
	
	public void ouvrirPanneau13(bool toto){
		if(toto)
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion ("MotionP1-3");
		else
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion ("MotionP1-3");
	}

	public void ouvrirPanneau21(bool toto){
		if(toto)
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion ("MotionP2-1");
		else
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion ("MotionP2-1");
	}


	public void ouvrirPanneau31(bool toto){
		if(toto)
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion ("MotionP3-1");
		else
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion ("MotionP3-1");
	}

	public void ouvrirPanneau41(bool toto){
		if(toto)
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion ("MotionP4-1");
		else
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion ("MotionP4-1");
	}

	public void ouvrirPanneau51(bool toto){
		if(toto)
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion ("MotionP5-1");
		else
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion ("MotionP5-1");
	}

	public void ouvrirPanneau61(bool toto){
		if(toto)
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion ("MotionP6-1");
		else
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion ("MotionP6-1");
	}

	public void ouvrirPanneau71(bool toto){
		if(toto)
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion ("MotionP7-1");
		else
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion ("MotionP7-1");
	}
	public void ouvrirPanneau33(bool toto){
		if(toto)
			gameObject.GetComponent<EMSimpleMotion>().PlayMotion ("MotionP3-3");
		else
			gameObject.GetComponent<EMSimpleMotion>().RewindMotion ("MotionP3-3");
	}

}
