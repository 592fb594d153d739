/*
 * Opens the action panel for one of the player's three card slots, chosen by index 1 to 3, and
 * connects its buttons to the battle flow. Each branch creates the skills panel from Resources on
 * the canvas and nests an effects panel under it that lists the slot's current effects. It fills
 * the labels from that slot's card entity, and hides name, life, energy and attack while the
 * entity is confused. Buttons lead to confirmSkill, showListSkill, showListItem, showExitMessage
 * and filterCharacterAttack, and Pass marks the slot as done, moving to the order phase once all
 * three slots are settled. The pnlCharacterSkills field and the selectAllies and selectSkillAlly
 * flags are shared with the rest of the partial class.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public partial class CardGame : MonoBehaviour
{
	/// <summary>
	/// index picks the slot: 1, 2 and 3 read cardEntityP1, P2 and P3 with their matching cube and
	/// camera; any other value only clears the enemy selection and opens nothing.
	/// </summary>
	private void selectSkillPlayer(int index)
	{
		// Runs before the branch test, so an earlier enemy selection is cleared even when index
		// matches no slot.
		deselectEnemies();
		
		if (index == 1) {
			
			// "??" goes in the short damage label and "?????" in the longer name, life and energy
			// labels while the entity is confused.
			string questionMark = "??";
			string questionMarkLarge = "?????";
			
			// Kept false while the panel is open; Cancel, Pass and a basic attack that is not
			// blocked set it back to true.
			selectAllies = false;
			
			//---------CHARACTER POP UP STATUS AND SKILLS---------------
			Transform trfSpawnCharacterSkills   = cnvCardGame.transform.Find("pointCreationRight").transform;
			// Loaded by path from a Resources folder; if the path or type does not match, the
			// as-cast yields null and the Instantiate call below throws.
			GameObject objCharacterSkills = Resources.Load("prefabs/CardGame/pnlCharacterSkills") as GameObject;
			
			//----------------------------
			if (cnvCardGame.GetComponent<Transform>().Find("pnlCharacterSkills(Clone)") != null) {
				Destroy(cnvCardGame.GetComponent<Transform>().Find("pnlCharacterSkills(Clone)").gameObject);
			}
			
			if (pnlCharacterSkills != null) { 
				Destroy(pnlCharacterSkills);
				pnlCharacterSkills = null;
			}
			
			// Spawned at the world position of the pointCreationRight anchor and then reparented
			// to the canvas keeping that world position.
			pnlCharacterSkills = Instantiate(objCharacterSkills, trfSpawnCharacterSkills.position, Quaternion.identity);
			pnlCharacterSkills.transform.SetParent(cnvCardGame.transform, true);
			// Reparenting with worldPositionStays set to true can change the local scale to offset
			// the canvas scale, so it is reset to 1.
			pnlCharacterSkills.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			//----------------------------
			
			//---------CHARACTER POP UP EFFECTS---------------
			Transform trfSpawnCharacterEffects   = cnvCardGame.transform.Find("pointCreationLeftBottom").transform;
			GameObject objCharacterEffects = Resources.Load("prefabs/CardGame/pnlCharacterEffects") as GameObject;
			GameObject objEffect = Resources.Load("prefabs/CardGame/pnlEffect") as GameObject;
			
			//----------------------------
			
			
			GameObject pnlCharacterEffects = Instantiate(objCharacterEffects, trfSpawnCharacterEffects.position, Quaternion.identity);
			// Nested under the skills panel, so destroying pnlCharacterSkills from Cancel or Pass
			// also removes this effects panel and every effect row in it.
			pnlCharacterEffects.transform.SetParent(pnlCharacterSkills.transform, true);
			pnlCharacterEffects.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			//-------------------EFFETCS--------------------
			GameObject tempParent = pnlCharacterEffects.GetComponent<Transform>().Find("pnlEffects").gameObject.GetComponent<Transform>().
				Find("pnlEffectsViewport").gameObject.GetComponent<Transform>().Find("pnlEffectsContent").gameObject;
			// "p1" selects the first slot for getListCurrentEffects; one row is created per
			// returned string, and an empty list leaves the scroll content empty.
			List<string> effects = getListCurrentEffects("p1");
			for (int i = 0; i < effects.Count; i++) {
				GameObject objItemClone = Instantiate(objEffect, tempParent.transform.position, Quaternion.identity);
				// Passing false keeps the prefab's local layout, so the content container places
				// the row rather than the world position it was spawned at.
				objItemClone.transform.SetParent(tempParent.transform, false);
				objItemClone.transform.localScale = new Vector3 (1f, 1f, 1f);
				
				// TEXT
				objItemClone.GetComponent<Transform>().Find("txtEffectName").gameObject.GetComponent<Text>().text = effects[i];
				
				//=============
				
			}
			
			//==================== INTERFACE ============================
			
			pnlCharacterSkills.transform.Find("lblCharacter").gameObject.
				GetComponent<Text>().text = (cardEntityP1.boolConfuse == false ? cardEntityP1.getCard().name : questionMarkLarge);
			// Life and energy read as current / maximum, e.g. "40 / 60"; while confused the whole
			// text becomes "?????".
			pnlCharacterSkills.transform.Find("lblHpStatus").gameObject.
				GetComponent<Text>().text = (cardEntityP1.boolConfuse == false ? cardEntityP1.getLife() + " / " + cardEntityP1.getMaxLife() : questionMarkLarge);
			pnlCharacterSkills.transform.Find("lblEnergyStatus").gameObject.
				GetComponent<Text>().text = (cardEntityP1.boolConfuse == false ? cardEntityP1.getEnergy() + " / " + cardEntityP1.getMaxEnergy() : questionMarkLarge);
			// The portrait is set even while confused, unlike the name and status labels.
			pnlCharacterSkills.transform.Find("imgState").gameObject.
				GetComponent<Image>().sprite = cardEntityP1.getCard().spritePortrait;
				
			CardAttribute myAttribute = cardEntityP1.getCard().cardAttribute;
				
			pnlCharacterSkills.transform.Find("btnBasicAttack").transform.Find("imgAtt").gameObject.
				GetComponent<Image>().sprite = (cardEntityP1.boolConfuse == false ? myAttribute.spriteBase : null);
			pnlCharacterSkills.transform.Find("btnBasicAttack").transform.Find("lblDamage").gameObject.
				GetComponent<Text>().text = (cardEntityP1.boolConfuse == false ? cardEntityP1.getCard().attack.ToString() : questionMark);
			
			// Built once when the panel opens, so the confusion state at this moment is fixed into
			// the skill: a confused card with attack 15 passes 15 / 2 = 7 by integer division, and
			// -1 instead of -10 as the sixth argument. The attribute code and "BS" go last.
			CardSkill cardSkillBasic = new CardSkill("", "Ataque Basico", "Ataque Basico", (cardEntityP1.boolConfuse == false ? cardEntityP1.getCard().attack : cardEntityP1.getCard().attack / 2),
				0, (cardEntityP1.boolConfuse == false ? -10 : -1), 1, false, myAttribute.code, "BS");
			pnlCharacterSkills.transform.Find("btnBasicAttack").gameObject.
				GetComponent<Button>().onClick.AddListener(delegate() { 
				// boolNegateAttack is read at click time, not when the panel opened; if it is set,
				// only a warning is shown and the panel stays open.
				if (cardEntityP1.boolNegateAttack == false) {
					selectAllies = true;
					// selectAllies is set before confirmSkill is called, so the flag is already
					// true during that call, which gets this slot's index, the prebuilt skill and
					// the entity.
					confirmSkill(index, cardSkillBasic, cardEntityP1);
				} else {
					showMessage("WARNING", "BLOQUEADO!.");
				}					
			});
			
			//------------SKILL BOX--------------------
			showListSkill(index, cardEntityP1);
			
			// The skill list is shown once as the panel opens; these two buttons switch the box
			// between the slot's skills and its items.
			pnlCharacterSkills.GetComponent<Transform>().Find("btnSkills").GetComponent<Button>().onClick.AddListener(delegate() { 
				showListSkill(index, cardEntityP1);
			});
			
			pnlCharacterSkills.GetComponent<Transform>().Find("btnItems").GetComponent<Button>().onClick.AddListener(delegate() { 
				showListItem(index, cardEntityP1);
			});
			
			//----------------------------
			
			pnlCharacterSkills.transform.Find("btnCancel").gameObject.
				GetComponent<Button>().onClick.AddListener(delegate() { 
				// The handler reads the pnlCharacterSkills field when clicked, so it destroys
				// whichever panel the field holds then; selectSkillAlly1 is left unchanged, so
				// cancelling does not count as acting.
				Destroy(pnlCharacterSkills);
				
				// Returning to the main camera undoes the switch to cameraPlayer1 made at the end
				// of this branch.
				changeCamera(cameraMain);
				
				selectAllies = true;
			});
			
			pnlCharacterSkills.transform.Find("btnPass").gameObject.
				GetComponent<Button>().onClick.AddListener(delegate() { 
				Destroy(pnlCharacterSkills);
				
				changeCamera(cameraMain);
				
				selectAllies = true;
				// Marks slot 1 as done for this round before the three-slot test below reads all
				// the flags.
				selectSkillAlly1 = true;
				
				//CMD PASS
				showStatus(cardEntityP1, cubeCardPlayer1, true);
				
				//CHANGE PHASE
				if ((selectSkillAlly1 || cardEntityP1 == null || cardEntityP1.boolChargeAttack || cardEntityP1.boolNegatePlay == true || (cardEntityP1 != null && cardEntityP1.isDead() == true)) &&
					(selectSkillAlly2 || cardEntityP2 == null || cardEntityP2.boolChargeAttack || cardEntityP2.boolNegatePlay == true || (cardEntityP2 != null && cardEntityP2.isDead() == true)) &&
					(selectSkillAlly3 || cardEntityP3 == null || cardEntityP3.boolChargeAttack || cardEntityP3.boolNegatePlay == true || (cardEntityP3 != null && cardEntityP3.isDead() == true))) {
					
					// A slot counts as settled when its flag is set, its entity is null, it is
					// charging an attack, it cannot play, or it is dead; only when all three are
					// settled does the order phase begin. Example: slot 1 passes here, slot 2 is
					// dead and slot 3's flag is already set, so this click changes the phase.
					changeCardGamePhase(CardGamePhase.order);
				}
				
				//-----------------------------
			});
			
			pnlCharacterSkills.transform.Find("btnSurrender").gameObject.
				GetComponent<Button>().onClick.AddListener(delegate() { 
				// Surrender only calls showExitMessage; the panel, flags and camera are left as
				// they are.
				showExitMessage();
			});
			
			//--------FILTER---------
			pnlCharacterSkills.transform.Find("pnlFilter").transform.Find("btnFilterAttack").gameObject.
			GetComponent<Button>().onClick.AddListener(delegate() { 
				// The second argument picks the filter by button: 1 for attack, 2 for heal and 0
				// for all, always with this slot's index.
				filterCharacterAttack(index, 1);
			});
			
			pnlCharacterSkills.transform.Find("pnlFilter").transform.Find("btnFilterHeal").gameObject.
			GetComponent<Button>().onClick.AddListener(delegate() { 
				filterCharacterAttack(index, 2);
			});
			
			pnlCharacterSkills.transform.Find("pnlFilter").transform.Find("btnFilterAll").gameObject.
			GetComponent<Button>().onClick.AddListener(delegate() { 
				filterCharacterAttack(index, 0);
			});
			//--------------------
			
			//CHANGE CAMERA P1
			changeCamera(cameraPlayer1);
			
			//============================================================
		}
		
		//================================================================
		
		else if (index == 2) {
			
			// Slot 2 follows the same steps as slot 1 with cardEntityP2, cubeCardPlayer2,
			// selectSkillAlly2 and cameraPlayer2.
			string questionMark = "??";
			string questionMarkLarge = "?????";
			
			selectAllies = false;
			
			//---------CHARACTER POP UP STATUS AND SKILLS---------------
			Transform trfSpawnCharacterSkills   = cnvCardGame.transform.Find("pointCreationRight").transform;
			GameObject objCharacterSkills = Resources.Load("prefabs/CardGame/pnlCharacterSkills") as GameObject;
			
			//----------------------------
			
			pnlCharacterSkills = Instantiate(objCharacterSkills, trfSpawnCharacterSkills.position, Quaternion.identity);
			pnlCharacterSkills.transform.SetParent(cnvCardGame.transform, true);
			pnlCharacterSkills.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			//----------------------------
			
			//---------CHARACTER POP UP EFFECTS---------------
			Transform trfSpawnCharacterEffects   = cnvCardGame.transform.Find("pointCreationLeftBottom").transform;
			GameObject objCharacterEffects = Resources.Load("prefabs/CardGame/pnlCharacterEffects") as GameObject;
			GameObject objEffect = Resources.Load("prefabs/CardGame/pnlEffect") as GameObject;
			
			//----------------------------
			
			
			GameObject pnlCharacterEffects = Instantiate(objCharacterEffects, trfSpawnCharacterEffects.position, Quaternion.identity);
			// As in slot 1, nesting ties the effects panel's lifetime to the skills panel.
			pnlCharacterEffects.transform.SetParent(pnlCharacterSkills.transform, true);
			pnlCharacterEffects.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			//-------------------EFFETCS--------------------
			GameObject tempParent = pnlCharacterEffects.GetComponent<Transform>().Find("pnlEffects").gameObject.GetComponent<Transform>().
				Find("pnlEffectsViewport").gameObject.GetComponent<Transform>().Find("pnlEffectsContent").gameObject;
			// "p2" selects the second slot's effects; each string becomes one row's txtEffectName
			// text.
			List<string> effects = getListCurrentEffects("p2");
			for (int i = 0; i < effects.Count; i++) {
				GameObject objItemClone = Instantiate(objEffect, tempParent.transform.position, Quaternion.identity);
				objItemClone.transform.SetParent(tempParent.transform, false);
				objItemClone.transform.localScale = new Vector3 (1f, 1f, 1f);
				
				// TEXT
				objItemClone.GetComponent<Transform>().Find("txtEffectName").gameObject.GetComponent<Text>().text = effects[i];
				
				//=============
				
			}
			
			//==================== INTERFACE ============================
			
			pnlCharacterSkills.transform.Find("lblCharacter").gameObject.
				GetComponent<Text>().text = (cardEntityP2.boolConfuse == false ? cardEntityP2.getCard().name : questionMarkLarge);
			// Status text uses the same current / maximum form, replaced by "?????" while slot 2
			// is confused.
			pnlCharacterSkills.transform.Find("lblHpStatus").gameObject.
				GetComponent<Text>().text = (cardEntityP2.boolConfuse == false ? cardEntityP2.getLife() + " / " + cardEntityP2.getMaxLife() : questionMarkLarge);
			pnlCharacterSkills.transform.Find("lblEnergyStatus").gameObject.
				GetComponent<Text>().text = (cardEntityP2.boolConfuse == false ? cardEntityP2.getEnergy() + " / " + cardEntityP2.getMaxEnergy() : questionMarkLarge);
			pnlCharacterSkills.transform.Find("imgState").gameObject.
				GetComponent<Image>().sprite = cardEntityP2.getCard().spritePortrait;
				
			CardAttribute myAttribute = cardEntityP2.getCard().cardAttribute;
				
			pnlCharacterSkills.transform.Find("btnBasicAttack").transform.Find("imgAtt").gameObject.
				GetComponent<Image>().sprite = (cardEntityP2.boolConfuse == false ? myAttribute.spriteBase : null);
			pnlCharacterSkills.transform.Find("btnBasicAttack").transform.Find("lblDamage").gameObject.
				GetComponent<Text>().text = (cardEntityP2.boolConfuse == false ? cardEntityP2.getCard().attack.ToString() : questionMark);
			
			
			// Same halving rule as slot 1: with attack 9, a confused slot 2 passes 9 / 2 = 4, an
			// unconfused one passes 9.
			CardSkill cardSkillBasic = new CardSkill("", "Ataque Basico", "Ataque Basico", (cardEntityP2.boolConfuse == false ? cardEntityP2.getCard().attack : cardEntityP2.getCard().attack / 2),
				0, (cardEntityP2.boolConfuse == false ? -10 : -1), 1, false, myAttribute.code, "BS");
			pnlCharacterSkills.transform.Find("btnBasicAttack").gameObject.
				GetComponent<Button>().onClick.AddListener(delegate() { 
				// Checked at click time, so a block applied after the panel opened still stops the
				// attack.
				if (cardEntityP2.boolNegateAttack == false) {
					selectAllies = true;
					confirmSkill(index, cardSkillBasic, cardEntityP2);
				} else {
					showMessage("WARNING", "BLOQUEADO!.");
				}					
			});
			
			//------------SKILL BOX--------------------
			showListSkill(index, cardEntityP2);
			
			// Same pair of list switches as slot 1, bound to index 2 and cardEntityP2.
			pnlCharacterSkills.GetComponent<Transform>().Find("btnSkills").GetComponent<Button>().onClick.AddListener(delegate() { 
				showListSkill(index, cardEntityP2);
			});
			
			pnlCharacterSkills.GetComponent<Transform>().Find("btnItems").GetComponent<Button>().onClick.AddListener(delegate() { 
				showListItem(index, cardEntityP2);
			});
			
			//-----------------------------------------
			
			GameObject prefab;
			prefab = Resources.Load("prefabs/CardGame/pnlSkill") as GameObject;
			
			//=======================================================
			
			pnlCharacterSkills.transform.Find("btnCancel").gameObject.
				GetComponent<Button>().onClick.AddListener(delegate() { 
				// Destroying the panel also removes the nested effects panel; selectSkillAlly2
				// stays as it was.
				Destroy(pnlCharacterSkills);
				
				changeCamera(cameraMain);
				
				selectAllies = true;
			});
			
			pnlCharacterSkills.transform.Find("btnPass").gameObject.
				GetComponent<Button>().onClick.AddListener(delegate() { 
				Destroy(pnlCharacterSkills);
				
				changeCamera(cameraMain);
				
				selectAllies = true;
				// Only slot 2's flag is set here; the phase test below is the same three-slot test
				// used by every Pass button.
				selectSkillAlly2 = true;
				
				//CMD PASS
				showStatus(cardEntityP2, cubeCardPlayer2, true);
				
				//CHANGE PHASE
				if ((selectSkillAlly1 || cardEntityP1 == null || cardEntityP1.boolChargeAttack || cardEntityP1.boolNegatePlay == true || (cardEntityP1 != null && cardEntityP1.isDead() == true)) &&
					(selectSkillAlly2 || cardEntityP2 == null || cardEntityP2.boolChargeAttack || cardEntityP2.boolNegatePlay == true || (cardEntityP2 != null && cardEntityP2.isDead() == true)) &&
					(selectSkillAlly3 || cardEntityP3 == null || cardEntityP3.boolChargeAttack || cardEntityP3.boolNegatePlay == true || (cardEntityP3 != null && cardEntityP3.isDead() == true))) {
					// The order phase starts only if slots 1 and 3 are settled too; otherwise the
					// player can still open another slot.
					changeCardGamePhase(CardGamePhase.order);
				}
				
				//-----------------------------
			});
			
			pnlCharacterSkills.transform.Find("btnSurrender").gameObject.
				GetComponent<Button>().onClick.AddListener(delegate() { 
				// Surrender goes through the same exit prompt as the other slots.
				showExitMessage();
			});
			
			//--------FILTER---------
			pnlCharacterSkills.transform.Find("pnlFilter").transform.Find("btnFilterAttack").gameObject.
			GetComponent<Button>().onClick.AddListener(delegate() { 
				// The slot is given as the literal 2 rather than index; inside this branch the two
				// are equal.
				filterCharacterAttack(2, 1);
			});
			
			pnlCharacterSkills.transform.Find("pnlFilter").transform.Find("btnFilterHeal").gameObject.
			GetComponent<Button>().onClick.AddListener(delegate() { 
				filterCharacterAttack(2, 2);
			});
			
			pnlCharacterSkills.transform.Find("pnlFilter").transform.Find("btnFilterAll").gameObject.
			GetComponent<Button>().onClick.AddListener(delegate() { 
				filterCharacterAttack(2, 0);
			});
			//--------------------
			
			//CHANGE CAMERA P2
			changeCamera(cameraPlayer2);
		}
		
		//================================================================
		
		else if (index == 3) {
			
			// Slot 3 follows the same steps with cardEntityP3, cubeCardPlayer3, selectSkillAlly3
			// and cameraPlayer3.
			string questionMark = "??";
			string questionMarkLarge = "?????";
			
			selectAllies = false;
			
			//---------CHARACTER POP UP STATUS AND SKILLS---------------
			Transform trfSpawnCharacterSkills   = cnvCardGame.transform.Find("pointCreationRight").transform;
			GameObject objCharacterSkills = Resources.Load("prefabs/CardGame/pnlCharacterSkills") as GameObject;
			
			//----------------------------
			
			pnlCharacterSkills = Instantiate(objCharacterSkills, trfSpawnCharacterSkills.position, Quaternion.identity);
			// Reparented to the canvas keeping its world position at the pointCreationRight
			// anchor, then rescaled to 1 below.
			pnlCharacterSkills.transform.SetParent(cnvCardGame.transform, true);
			pnlCharacterSkills.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			//----------------------------
			
			//---------CHARACTER POP UP EFFECTS---------------
			Transform trfSpawnCharacterEffects   = cnvCardGame.transform.Find("pointCreationLeftBottom").transform;
			GameObject objCharacterEffects = Resources.Load("prefabs/CardGame/pnlCharacterEffects") as GameObject;
			GameObject objEffect = Resources.Load("prefabs/CardGame/pnlEffect") as GameObject;
			
			//----------------------------
			
			
			GameObject pnlCharacterEffects = Instantiate(objCharacterEffects, trfSpawnCharacterEffects.position, Quaternion.identity);
			pnlCharacterEffects.transform.SetParent(pnlCharacterSkills.transform, true);
			pnlCharacterEffects.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			//-------------------EFFETCS--------------------
			GameObject tempParent = pnlCharacterEffects.GetComponent<Transform>().Find("pnlEffects").gameObject.GetComponent<Transform>().
				Find("pnlEffectsViewport").gameObject.GetComponent<Transform>().Find("pnlEffectsContent").gameObject;
			// "p3" selects the third slot's effects; no effects means no rows.
			List<string> effects = getListCurrentEffects("p3");
			for (int i = 0; i < effects.Count; i++) {
				GameObject objItemClone = Instantiate(objEffect, tempParent.transform.position, Quaternion.identity);
				objItemClone.transform.SetParent(tempParent.transform, false);
				objItemClone.transform.localScale = new Vector3 (1f, 1f, 1f);
				
				// TEXT
				objItemClone.GetComponent<Transform>().Find("txtEffectName").gameObject.GetComponent<Text>().text = effects[i];
				
				//=============
				
			}
			
			//==================== INTERFACE ============================
			
			pnlCharacterSkills.transform.Find("lblCharacter").gameObject.
				GetComponent<Text>().text = (cardEntityP3.boolConfuse == false ? cardEntityP3.getCard().name : questionMarkLarge);
			// While slot 3 is confused, name, life and energy all show "?????" but the portrait is
			// still set.
			pnlCharacterSkills.transform.Find("lblHpStatus").gameObject.
				GetComponent<Text>().text = (cardEntityP3.boolConfuse == false ? cardEntityP3.getLife() + " / " + cardEntityP3.getMaxLife() : questionMarkLarge);
			pnlCharacterSkills.transform.Find("lblEnergyStatus").gameObject.
				GetComponent<Text>().text = (cardEntityP3.boolConfuse == false ? cardEntityP3.getEnergy() + " / " + cardEntityP3.getMaxEnergy() : questionMarkLarge);
			pnlCharacterSkills.transform.Find("imgState").gameObject.
				GetComponent<Image>().sprite = cardEntityP3.getCard().spritePortrait;
				
			CardAttribute myAttribute = cardEntityP3.getCard().cardAttribute;
				
			pnlCharacterSkills.transform.Find("btnBasicAttack").transform.Find("imgAtt").gameObject.
				GetComponent<Image>().sprite = (cardEntityP3.boolConfuse == false ? myAttribute.spriteBase : null);
			pnlCharacterSkills.transform.Find("btnBasicAttack").transform.Find("lblDamage").gameObject.
				GetComponent<Text>().text = (cardEntityP3.boolConfuse == false ? cardEntityP3.getCard().attack.ToString() : questionMark);
			
			
			// Example: attack 20 gives 20 unconfused or 10 confused, with -10 or -1 as the sixth
			// argument.
			CardSkill cardSkillBasic = new CardSkill("", "Ataque Basico", "Ataque Basico", (cardEntityP3.boolConfuse == false ? cardEntityP3.getCard().attack : cardEntityP3.getCard().attack / 2),
				0, (cardEntityP3.boolConfuse == false ? -10 : -1), 1, false, myAttribute.code, "BS");
			pnlCharacterSkills.transform.Find("btnBasicAttack").gameObject.
				GetComponent<Button>().onClick.AddListener(delegate() { 
				// Read when clicked; a blocked attack leaves selectAllies false and the panel
				// open.
				if (cardEntityP3.boolNegateAttack == false) {
					selectAllies = true;
					confirmSkill(index, cardSkillBasic, cardEntityP3);
				} else {
					showMessage("WARNING", "BLOQUEADO!.");
				}					
			});
			
			//------------SKILL BOX--------------------
			showListSkill(index, cardEntityP3);
			
			pnlCharacterSkills.GetComponent<Transform>().Find("btnSkills").GetComponent<Button>().onClick.AddListener(delegate() { 
				// Calls showListSkill again with the same index and entity used when the panel
				// opened.
				showListSkill(index, cardEntityP3);
			});
			
			pnlCharacterSkills.GetComponent<Transform>().Find("btnItems").GetComponent<Button>().onClick.AddListener(delegate() { 
				showListItem(index, cardEntityP3);
			});
			
			//-----------------------------------------
			
			GameObject prefab;
			prefab = Resources.Load("prefabs/CardGame/pnlSkill") as GameObject;
			
			//=======================================================
			
			pnlCharacterSkills.transform.Find("btnCancel").gameObject.
				GetComponent<Button>().onClick.AddListener(delegate() { 
				// The field is read when clicked, so the panel it holds then is destroyed; the
				// round's flags stay unchanged.
				Destroy(pnlCharacterSkills);
				
				changeCamera(cameraMain);
				
				selectAllies = true;
			});
			
			pnlCharacterSkills.transform.Find("btnPass").gameObject.
				GetComponent<Button>().onClick.AddListener(delegate() { 
				Destroy(pnlCharacterSkills);
				
				changeCamera(cameraMain);
				
				selectAllies = true;
				// Marks slot 3 as done before the shared three-slot test runs.
				selectSkillAlly3 = true;
				
				//CMD PASS
				showStatus(cardEntityP3, cubeCardPlayer3, true);
				
				//CHANGE PHASE
				if ((selectSkillAlly1 || cardEntityP1 == null || cardEntityP1.boolChargeAttack || cardEntityP1.boolNegatePlay == true || (cardEntityP1 != null && cardEntityP1.isDead() == true)) &&
					(selectSkillAlly2 || cardEntityP2 == null || cardEntityP2.boolChargeAttack || cardEntityP2.boolNegatePlay == true || (cardEntityP2 != null && cardEntityP2.isDead() == true)) &&
					(selectSkillAlly3 || cardEntityP3 == null || cardEntityP3.boolChargeAttack || cardEntityP3.boolNegatePlay == true || (cardEntityP3 != null && cardEntityP3.isDead() == true))) {
					// Reached when slots 1 and 2 are also settled, for example both already passed
					// or both dead, so the round moves on to ordering.
					changeCardGamePhase(CardGamePhase.order);
				}
				
				//-----------------------------
			});
			
			pnlCharacterSkills.transform.Find("btnSurrender").gameObject.
				GetComponent<Button>().onClick.AddListener(delegate() { 
				showExitMessage();
			});
			
			//--------FILTER---------
			pnlCharacterSkills.transform.Find("pnlFilter").transform.Find("btnFilterAttack").gameObject.
			GetComponent<Button>().onClick.AddListener(delegate() { 
				// Filter values match the other slots: 1 attack, 2 heal, 0 all, with the literal 3
				// equal to index here.
				filterCharacterAttack(3, 1);
			});
			
			pnlCharacterSkills.transform.Find("pnlFilter").transform.Find("btnFilterHeal").gameObject.
			GetComponent<Button>().onClick.AddListener(delegate() { 
				filterCharacterAttack(3, 2);
			});
			
			pnlCharacterSkills.transform.Find("pnlFilter").transform.Find("btnFilterAll").gameObject.
			GetComponent<Button>().onClick.AddListener(delegate() { 
				filterCharacterAttack(3, 0);
			});
			//--------------------
			
			//CHANGE CAMERA P3
			changeCamera(cameraPlayer3);
		}
	}
}
