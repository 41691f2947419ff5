/*
 * Moves a thrown weapon in a 2D physics scene. Until ismove is true, it sits on the object tagged
 * ITEMPOS. Once ismove is true, it spins each physics step until its first contact.
 * OnCollisionEnter2D does the rest in a fixed order: an early hit can knock the weapon loose, any
 * contact starts gravity, and while the weapon still has the ITEM tag, the tag of what it struck
 * selects a damage call and an effect on that target's controller. Critical or plain variants are
 * chosen from iscricheck, which is copied from the player controller at Start. A hit retags the
 * weapon COLL_ITEM and destroys it after destroytime, while a WALL contact destroys it at once and
 * can end a count-mode game.
 */
using UnityEngine;

/// <summary>
/// Each spawned weapon carries one of these; collision handling reaches other objects only through
/// their controllers' singletons and the components found on the struck object or its parents.
/// </summary>
public class AxeCtrl : MonoBehaviour
{
    public Rigidbody2D body;
    /// <summary>
    /// Any inspector value is overwritten in Start by a tag search, and Update follows this object
    /// until the weapon moves or is knocked loose.
    /// </summary>
    public GameObject Pos;

    /// <summary>
    /// Start clears this flag. Once it is true, Update stops following Pos and hides Arrow, and
    /// FixedUpdate spins the weapon until iscoll is set.
    /// </summary>
    public bool ismove;
    /// <summary>
    /// Guards gravityScale so that exactly one of the two values in OnCollisionEnter2D is applied:
    /// 10 for a knock-off, or 1.5 for a normal first contact.
    /// </summary>
    public bool setgravity;
    /// <summary>
    /// Set on the first contact of any kind and never cleared, so the spin in FixedUpdate stops for
    /// good.
    /// </summary>
    public bool iscoll;

    /// <summary>
    /// Awake overwrites this on every new weapon, so it points to the most recently awoken one.
    /// </summary>
    public static AxeCtrl instance;

    /// <summary>
    /// Particle is shown on a hit against a tagged enemy part or a fake enemy. Particle1 is shown
    /// when the weapon is blocked by COLL_ITEM, ITEM_E, ITEM_E2 or ENEMY_DEF.
    /// </summary>
    public GameObject Particle;
    public GameObject Particle1;
    /// <summary>
    /// Visible from Start while the weapon rests on Pos; Update hides it from the first frame the
    /// weapon moves or is knocked off.
    /// </summary>
    public GameObject Arrow;

    public int HP_H;
    public int HP_B;
    public int itemnum;

    public AudioSource sfx;
    /// <summary>
    /// Indexed directly: ad[1] is played for STAR, DIAMOND and HP, and ad[2] for blocking hits, so
    /// the array needs at least three entries.
    /// </summary>
    public AudioClip[] ad;
    public int stage;

    /// <summary>
    /// Start puts the trail on the Background sorting layer at order 2, overriding inspector
    /// values.
    /// </summary>
    public TrailRenderer trail;

    /// <summary>
    /// Set only when a weapon-type object strikes this one before launch; like ismove, it stops
    /// Update from snapping the weapon back to Pos.
    /// </summary>
    public bool iscollbyenemy;

    /// <summary>
    /// Start sets this to 1 second, so every delayed Destroy in OnCollisionEnter2D removes the
    /// weapon one second after the hit, leaving time for its particle and sound.
    /// </summary>
    public float destroytime;
    /// <summary>
    /// Copied once in Start, so a later change to the player's isCri does not affect a weapon
    /// already spawned.
    /// </summary>
    public bool iscricheck;

    /// <summary>
    /// Awake runs before any Start, so instance is already set when other scripts' Start methods
    /// look for it.
    /// </summary>
    void Awake(){
        instance = this;
    }

    /// <summary>
    /// Resets the weapon's flags and reads the scene state. GameCtrl.instance and the player
    /// controller for the current mode must already exist when this runs.
    /// </summary>
    void Start (){
        destroytime = 1f;
        trail.sortingLayerName = "Background";
        trail.sortingOrder=2;

        ismove = false;
        iscoll = false;
        setgravity = false;
        iscollbyenemy = false;
        // FindGameObjectWithTag returns null when no object has the tag; Update checks for that,
        // so the weapon then stays where it was placed.
        Pos = GameObject.FindGameObjectWithTag("ITEMPOS");
        Arrow.SetActive(true);

        // Read with a default of 0 when the ITEM key has never been stored.
        itemnum = EncryptedPlayerPrefs.GetInt("ITEM", 0);

        // The pvp flag decides which player controller's isCri becomes this weapon's critical
        // mode: CharacCtrl1 outside pvp, CharacCtrl_pvp inside it.
        if( !GameCtrl.instance.ispvp ){
            iscricheck = CharacCtrl1.instance.isCri;
        }else{
            iscricheck = CharacCtrl_pvp.instance.isCri;
        }
    }

    /// <summary>
    /// Until the weapon is launched or knocked loose, copies Pos's position every frame so the
    /// weapon rides with its holder. After that, it only keeps Arrow hidden.
    /// </summary>
    void Update (){
        if( !ismove && !iscollbyenemy ){
            if(Pos != null)
                gameObject.transform.position = Pos.transform.position;
        }else{
            Arrow.SetActive(false);
        }
    }

    /// <summary>
    /// Spins only between launch and the first contact. Inside FixedUpdate, Time.deltaTime is the
    /// fixed step, so with a 0.02 s step each call turns the weapon by 16 degrees (800 × 0.02),
    /// clockwise about the z axis.
    /// </summary>
    void FixedUpdate (){
        if(!iscoll && ismove){
            gameObject.transform.Rotate(Vector3.forward * -800 * Time.deltaTime );
        }
    }

    /// <summary>
    /// Steps run in a fixed order: knock-off check, gravity, then target handling gated on the ITEM
    /// tag, and finally the WALL check. The target handling runs on a hit from any contact, not
    /// just the first.
    /// </summary>
    void OnCollisionEnter2D(Collision2D coll) {
        // A resting weapon struck by ITEM_E, ITEM_E2 or ITEM is knocked loose. iscollbyenemy stops
        // Update from pulling it back, and gravity 10 makes it drop fast. Setting setgravity here
        // blocks the 1.5 assignment below, and the player controller is told through
        // MakeItemCrash.
        if( !ismove ){
            if(coll.gameObject.tag =="ITEM_E" || coll.gameObject.tag =="ITEM_E2" || coll.gameObject.tag =="ITEM" ){
                iscollbyenemy = true;
                gameObject.GetComponent<Rigidbody2D>().gravityScale = 10;
                setgravity = true;
                if( !GameCtrl.instance.ispvp ){
                    CharacCtrl1.instance.MakeItemCrash();
                }else{
                    // In pvp, the flag is set before MakeItemCrash is called, so that call can
                    // already see it.
                    CharacCtrl_pvp.instance.isweaponcrash = true;
                    CharacCtrl_pvp.instance.MakeItemCrash();
                }
            }
        }

        // Any contact ends the spin. The first contact also switches on gravity so the weapon
        // drops. setgravity makes sure the 1.5 scale is applied only once, and never over the 10
        // of a knock-off above.
        iscoll = true;
        if(!setgravity){
            setgravity = true;
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 1.5f;
        }
        Debug.Log("Coll");
        // Target handling only runs while the weapon has no HingeJoint2D and is still tagged ITEM.
        // Every branch below retags it COLL_ITEM, so further contacts during the destroytime delay
        // skip all of this code.
        if( gameObject.GetComponent<HingeJoint2D>() == null && gameObject.tag=="ITEM"){
            Debug.Log("ITEM CollVel" + coll.relativeVelocity.magnitude);

            // The critical and plain halves test the same tags in the same order. They differ only
            // in the methods called: Damege_Cri, Damege_Cri_Body, Head_Cri, Body_Cri and Etc_Cri
            // against Damege, Damege_Body, Head, Body and Etc. The fake-enemy calls are the same
            // in both halves.
            if(iscricheck){

                // Fake enemies are looked up with GetComponent on the struck object itself, not
                // its parents. This if stands apart from the chain below, but a tag holds one
                // value, so at most one of them matches.
                if(coll.gameObject.tag=="ENEMY_FAKE" || coll.gameObject.tag=="ENEMY_FAKE2" || coll.gameObject.tag=="ENEMY_FAKE3"){
                    Destroy(gameObject, destroytime);
                    Particle.SetActive(true);
                    // Switching both layer and tag to COLL_ITEM marks the weapon as spent. The tag
                    // change is what makes the ITEM test above fail on later contacts.
                    gameObject.layer=LayerMask.NameToLayer("COLL_ITEM");
                    gameObject.tag = "COLL_ITEM";

                    // Every fake-enemy controller found on the object is called, so an object
                    // carrying more than one type takes damage from each.
                    if(coll.gameObject.GetComponent<EnemyCtrl_fake>() != null){
                        coll.gameObject.GetComponent<EnemyCtrl_fake>().Damege();
                        coll.gameObject.GetComponent<EnemyCtrl_fake>().Eff();
                    }
                    if(coll.gameObject.GetComponent<EnemyCtrl_fake2>() != null){
                        coll.gameObject.GetComponent<EnemyCtrl_fake2>().Damege();
                        coll.gameObject.GetComponent<EnemyCtrl_fake2>().Eff();
                    }
                    if(coll.gameObject.GetComponent<EnemyCtrl_fake3>() != null){
                        coll.gameObject.GetComponent<EnemyCtrl_fake3>().Damege();
                        coll.gameObject.GetComponent<EnemyCtrl_fake3>().Eff();
                    }
                }
                // GetComponentInParent looks at the hit object and then its ancestors. A body or
                // head collider on a child object therefore reaches the enemy's controller higher
                // up.
                if(coll.gameObject.tag=="ENEMY_BODY" || coll.gameObject.tag=="ENEMY_BODY3"){
                    Destroy(gameObject, destroytime);
                    Particle.SetActive(true);
                    gameObject.layer=LayerMask.NameToLayer("COLL_ITEM");
                    gameObject.tag = "COLL_ITEM";

                    if(coll.gameObject.GetComponentInParent<EnemyCtrl>() != null){
                        coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Cri_Body();
                        coll.gameObject.GetComponentInParent<EnemyCtrl>().Body_Eff();  
                    }
                    if(coll.gameObject.GetComponentInParent<EnemyCtrl_3head>() != null){
                        coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Cri_Body();
                        coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Body_Eff();  
                    }
                    if(coll.gameObject.GetComponentInParent<CharacCtrl_enemy>() != null){
                        // CharacCtrl_enemy gets a single call here with no separate effect method,
                        // unlike the two enemy controllers above.
                        coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Body_Cri();
                    }
                }
                else if(coll.gameObject.tag=="ENEMY_HEAD" || coll.gameObject.tag=="ENEMY_HEAD3"){
                    Destroy(gameObject, destroytime);
                    Particle.SetActive(true);
                    gameObject.layer=LayerMask.NameToLayer("COLL_ITEM");
                    gameObject.tag = "COLL_ITEM";

                    if(coll.gameObject.GetComponentInParent<EnemyCtrl>() != null){
                        coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Cri();
                        coll.gameObject.GetComponentInParent<EnemyCtrl>().Head_Eff();  
                    }

                    if(coll.gameObject.GetComponentInParent<EnemyCtrl_3head>() != null){
                        coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Cri();
                        coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Head_Eff();  
                    }

                    if(coll.gameObject.GetComponentInParent<CharacCtrl_enemy>() != null){
                        coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Head_Cri();
                    }
                }
                else if(coll.gameObject.tag=="ENEMY_HEAD2"){
                    Destroy(gameObject, destroytime);
                    Particle.SetActive(true);
                    gameObject.layer=LayerMask.NameToLayer("COLL_ITEM");
                    gameObject.tag = "COLL_ITEM";

                    //dummy가 있다면..
                    if(GameObject.FindGameObjectWithTag("DUMMY") != null){
                        if(coll.gameObject.GetComponentInParent<DummyCtrl>() != null){
                            coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Cri();
                            coll.gameObject.GetComponentInParent<DummyCtrl>().Head_Eff();  
                        }

                        if(coll.gameObject.GetComponentInParent<DummyCtrl1>() != null){
                            coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Cri();
                            coll.gameObject.GetComponentInParent<DummyCtrl1>().Head_Eff();  
                        }

                        if(coll.gameObject.GetComponentInParent<DummyCtrl2>() != null){
                            coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Cri();
                            coll.gameObject.GetComponentInParent<DummyCtrl2>().Head_Eff();  
                        }

                        if(coll.gameObject.GetComponentInParent<DummyBossCtrl>() != null){
                            coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Cri();
                            coll.gameObject.GetComponentInParent<DummyBossCtrl>().Head_Eff();  
                        }
                    }else{      
                        coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Cri();
                        coll.gameObject.GetComponentInParent<EnemyCtrl2>().Head_Eff();  
                    }
                }
                else if(coll.gameObject.tag=="ENEMY_BODY2"){
                    Destroy(gameObject, destroytime);
                    Particle.SetActive(true);
                    gameObject.layer=LayerMask.NameToLayer("COLL_ITEM");
                    gameObject.tag = "COLL_ITEM";

                     //dummy가 있다면..
                    if(GameObject.FindGameObjectWithTag("DUMMY") != null){
                        if(coll.gameObject.GetComponentInParent<DummyCtrl>() != null){
                            coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Cri_Body();
                            coll.gameObject.GetComponentInParent<DummyCtrl>().Body_Eff();  
                        }

                        if(coll.gameObject.GetComponentInParent<DummyCtrl1>() != null){
                            coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Cri_Body();
                            coll.gameObject.GetComponentInParent<DummyCtrl1>().Body_Eff();  
                        }

                        if(coll.gameObject.GetComponentInParent<DummyCtrl2>() != null){
                            coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Cri_Body();
                            coll.gameObject.GetComponentInParent<DummyCtrl2>().Body_Eff();  
                        }

                        if(coll.gameObject.GetComponentInParent<DummyBossCtrl>() != null){
                            coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Cri_Body();
                            coll.gameObject.GetComponentInParent<DummyBossCtrl>().Body_Eff();  
                        }
                    }else{
                        coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Cri_Body();
                        coll.gameObject.GetComponentInParent<EnemyCtrl2>().Body_Eff();  
                    }
                }
                else if(coll.gameObject.tag=="ENEMY_ETC3" || coll.gameObject.tag=="ENEMY_ETC2" || coll.gameObject.tag=="ENEMY_ETC"){
                    Destroy(gameObject, destroytime);
                    Particle.SetActive(true);
                    gameObject.layer=LayerMask.NameToLayer("COLL_ITEM");
                    gameObject.tag = "COLL_ITEM";

                    if(coll.gameObject.tag=="ENEMY_ETC3" || coll.gameObject.tag=="ENEMY_ETC"){
                        if(coll.gameObject.GetComponentInParent<EnemyCtrl>() != null){
                            coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Etc();
                        }
                        if(coll.gameObject.GetComponentInParent<EnemyCtrl_3head>() != null){
                            coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Etc();
                        }
                        if(coll.gameObject.GetComponentInParent<CharacCtrl_enemy>() != null){
                            coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Etc_Cri();
                        }
                    }else{
                        //dummy가 있다면..
                        if(GameObject.FindGameObjectWithTag("DUMMY") != null){
                            if(coll.gameObject.GetComponentInParent<DummyCtrl>() != null){
                                coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Etc();
                            }

                            if(coll.gameObject.GetComponentInParent<DummyCtrl1>() != null){
                                coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Etc();
                            }

                            if(coll.gameObject.GetComponentInParent<DummyCtrl2>() != null){
                                coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Etc();
                            }

                            if(coll.gameObject.GetComponentInParent<DummyBossCtrl>() != null){
                                coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Etc();
                            }
                        }else{
                            coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Etc();
                        }
                    }
                }

                //cri
                if(coll.gameObject.tag.Equals("COLL_ITEM") || coll.gameObject.tag.Equals("ITEM_E") || coll.gameObject.tag.Equals("ITEM_E2") || coll.gameObject.tag.Equals("ENEMY_DEF")){
                    // This is a separate check from the enemy chain and is tested after it: a
                    // weapon blocked by another spent weapon, an ITEM_E or ITEM_E2 object, or
                    // ENEMY_DEF shows Particle1 instead of Particle and plays ad[2].
                    Destroy(gameObject, destroytime);
                    Particle1.SetActive(true);

                    gameObject.layer=LayerMask.NameToLayer("COLL_ITEM");
                    gameObject.tag = "COLL_ITEM";

                    sfx.clip = ad[2];
                    // The MUSIC setting defaults to 1, so sound plays when the key was never saved
                    // and is muted only when the stored value is something other than 1.
                    int chkmusic = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
                    if( chkmusic == 1 ){
                        sfx.Play();
                    }
                }
                else if(coll.gameObject.tag.Equals("STAR") || coll.gameObject.tag.Equals("DIAMOND") || coll.gameObject.tag.Equals("HP")){
                    // Hitting a STAR, DIAMOND or HP object spends the weapon without any particle
                    // and plays ad[1] instead.
                    Destroy(gameObject, destroytime);
                    gameObject.layer=LayerMask.NameToLayer("COLL_ITEM");
                    gameObject.tag = "COLL_ITEM";

                    sfx.clip = ad[1];
                    int chkmusic = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
                    if( chkmusic == 1 ){
                        sfx.Play();
                    }
                }
                
            }

            //----------non cri---
            else{

                // Plain hits use the same tag routing as the critical half above, with the
                // non-critical damage methods.
                if(coll.gameObject.tag=="ENEMY_FAKE" || coll.gameObject.tag=="ENEMY_FAKE2" || coll.gameObject.tag=="ENEMY_FAKE3"){
                    Destroy(gameObject, destroytime);
                    Particle.SetActive(true);
                    gameObject.layer=LayerMask.NameToLayer("COLL_ITEM");
                    gameObject.tag = "COLL_ITEM";

                    if(coll.gameObject.GetComponent<EnemyCtrl_fake>() != null){
                        coll.gameObject.GetComponent<EnemyCtrl_fake>().Damege();
                        coll.gameObject.GetComponent<EnemyCtrl_fake>().Eff();
                    }
                    if(coll.gameObject.GetComponent<EnemyCtrl_fake2>() != null){
                        coll.gameObject.GetComponent<EnemyCtrl_fake2>().Damege();
                        coll.gameObject.GetComponent<EnemyCtrl_fake2>().Eff();
                    }
                    if(coll.gameObject.GetComponent<EnemyCtrl_fake3>() != null){
                        coll.gameObject.GetComponent<EnemyCtrl_fake3>().Damege();
                        coll.gameObject.GetComponent<EnemyCtrl_fake3>().Eff();
                    }
                }
                // Unlike the ENEMY_HEAD branch, this body branch calls CharacCtrl_enemy's Body
                // without a separate effect call, as in the critical half.
                if(coll.gameObject.tag=="ENEMY_BODY" || coll.gameObject.tag=="ENEMY_BODY3"){
                    Destroy(gameObject, destroytime);
                    Particle.SetActive(true);
                    gameObject.layer=LayerMask.NameToLayer("COLL_ITEM");
                    gameObject.tag = "COLL_ITEM";
                    if(coll.gameObject.GetComponentInParent<EnemyCtrl>() != null){
                        coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Body();
                        coll.gameObject.GetComponentInParent<EnemyCtrl>().Body_Eff();  
                    }
                    if(coll.gameObject.GetComponentInParent<EnemyCtrl_3head>() != null){
                        coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Body();
                        coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Body_Eff();  
                    }
                    if(coll.gameObject.GetComponentInParent<CharacCtrl_enemy>() != null){
                        coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Body();
                    }
                }
                else if(coll.gameObject.tag=="ENEMY_HEAD" || coll.gameObject.tag=="ENEMY_HEAD3"){
                    Destroy(gameObject, destroytime);
                    Particle.SetActive(true);
                    gameObject.layer=LayerMask.NameToLayer("COLL_ITEM");
                    gameObject.tag = "COLL_ITEM";
                    if(coll.gameObject.GetComponentInParent<EnemyCtrl>() != null){
                        coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege();
                        coll.gameObject.GetComponentInParent<EnemyCtrl>().Head_Eff();  
                    }
                    if(coll.gameObject.GetComponentInParent<EnemyCtrl_3head>() != null){
                        coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege();
                        coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Head_Eff();  
                    }

                    if(coll.gameObject.GetComponentInParent<CharacCtrl_enemy>() != null){
                        coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Head();
                    }
                }
                else if(coll.gameObject.tag=="ENEMY_HEAD2"){
                    Destroy(gameObject, destroytime);
                    Particle.SetActive(true);
                    gameObject.layer=LayerMask.NameToLayer("COLL_ITEM");
                    gameObject.tag = "COLL_ITEM";
                    //dummy가 있다면..
                    if(GameObject.FindGameObjectWithTag("DUMMY") != null){
                        if(coll.gameObject.GetComponentInParent<DummyCtrl>() != null){
                            coll.gameObject.GetComponentInParent<DummyCtrl>().Damege();
                            coll.gameObject.GetComponentInParent<DummyCtrl>().Head_Eff();  
                        }

                        if(coll.gameObject.GetComponentInParent<DummyCtrl1>() != null){
                            coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege();
                            coll.gameObject.GetComponentInParent<DummyCtrl1>().Head_Eff();  
                        }

                        if(coll.gameObject.GetComponentInParent<DummyCtrl2>() != null){
                            coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege();
                            coll.gameObject.GetComponentInParent<DummyCtrl2>().Head_Eff();  
                        }

                        if(coll.gameObject.GetComponentInParent<DummyBossCtrl>() != null){
                            coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege();
                            coll.gameObject.GetComponentInParent<DummyBossCtrl>().Head_Eff();  
                        }
                    }else{
                        coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege();
                        coll.gameObject.GetComponentInParent<EnemyCtrl2>().Head_Eff();  
                    }
                }
                else if(coll.gameObject.tag=="ENEMY_BODY2"){
                    Destroy(gameObject, destroytime);
                    Particle.SetActive(true);
                    gameObject.layer=LayerMask.NameToLayer("COLL_ITEM");
                    gameObject.tag = "COLL_ITEM";

                    // The same scene-wide DUMMY test decides between the dummy controllers and
                    // EnemyCtrl2.
                    if(GameObject.FindGameObjectWithTag("DUMMY") != null){
                        if(coll.gameObject.GetComponentInParent<DummyCtrl>() != null){
                            coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Body();
                            coll.gameObject.GetComponentInParent<DummyCtrl>().Body_Eff();  
                        }
                        if(coll.gameObject.GetComponentInParent<DummyCtrl1>() != null){
                            coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Body();
                            coll.gameObject.GetComponentInParent<DummyCtrl1>().Body_Eff();  
                        }

                        if(coll.gameObject.GetComponentInParent<DummyCtrl2>() != null){
                            coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Body();
                            coll.gameObject.GetComponentInParent<DummyCtrl2>().Body_Eff();  
                        }

                        if(coll.gameObject.GetComponentInParent<DummyBossCtrl>() != null){
                            coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Body();
                            coll.gameObject.GetComponentInParent<DummyBossCtrl>().Body_Eff();  
                        }
                    }else{
                        coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Body();
                        coll.gameObject.GetComponentInParent<EnemyCtrl2>().Body_Eff();  
                    }
                }
                else if(coll.gameObject.tag=="ENEMY_ETC3" || coll.gameObject.tag=="ENEMY_ETC2" || coll.gameObject.tag=="ENEMY_ETC"){
                    Destroy(gameObject, destroytime);
                    Particle.SetActive(true);
                    gameObject.layer=LayerMask.NameToLayer("COLL_ITEM");
                    gameObject.tag = "COLL_ITEM";

                    // CharacCtrl_enemy gets Etc here, where the critical half calls Etc_Cri; the
                    // other Damege_Etc calls match that half.
                    if(coll.gameObject.tag=="ENEMY_ETC3" || coll.gameObject.tag=="ENEMY_ETC"){
                        if(coll.gameObject.GetComponentInParent<EnemyCtrl>() != null){
                            coll.gameObject.GetComponentInParent<EnemyCtrl>().Damege_Etc();
                        }
                        if(coll.gameObject.GetComponentInParent<EnemyCtrl_3head>() != null){
                            coll.gameObject.GetComponentInParent<EnemyCtrl_3head>().Damege_Etc();
                        }
                        if(coll.gameObject.GetComponentInParent<CharacCtrl_enemy>() != null){
                            coll.gameObject.GetComponentInParent<CharacCtrl_enemy>().Etc();
                        }
                    }else{
                        //dummy가 있다면..
                        if(GameObject.FindGameObjectWithTag("DUMMY") != null){
                            if(coll.gameObject.GetComponentInParent<DummyCtrl>() != null){
                                coll.gameObject.GetComponentInParent<DummyCtrl>().Damege_Etc();
                            }
                            if(coll.gameObject.GetComponentInParent<DummyCtrl1>() != null){
                                coll.gameObject.GetComponentInParent<DummyCtrl1>().Damege_Etc();
                            }
                            if(coll.gameObject.GetComponentInParent<DummyCtrl2>() != null){
                                coll.gameObject.GetComponentInParent<DummyCtrl2>().Damege_Etc();
                            }
                            if(coll.gameObject.GetComponentInParent<DummyBossCtrl>() != null){
                                coll.gameObject.GetComponentInParent<DummyBossCtrl>().Damege_Etc();
                            }
                        }else{
                            coll.gameObject.GetComponentInParent<EnemyCtrl2>().Damege_Etc();
                        }
                    }
                }

                //non cri
                if(coll.gameObject.tag.Equals("COLL_ITEM") || coll.gameObject.tag.Equals("ITEM_E") || coll.gameObject.tag.Equals("ITEM_E2") || coll.gameObject.tag.Equals("ENEMY_DEF")){
                    // Blocking hits behave the same as in the critical half: Particle1, a retag to
                    // spent, and ad[2] if music is on.
                    Destroy(gameObject, destroytime);
                    Particle1.SetActive(true);

                    gameObject.layer=LayerMask.NameToLayer("COLL_ITEM");
                    gameObject.tag = "COLL_ITEM";

                    sfx.clip = ad[2];
                    int chkmusic = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
                    if( chkmusic == 1 ){
                        sfx.Play();
                    }
                }
                else if(coll.gameObject.tag.Equals("STAR") || coll.gameObject.tag.Equals("DIAMOND") || coll.gameObject.tag.Equals("HP")){
                    // Pickup hits behave the same as in the critical half: no particle, and ad[1]
                    // if music is on.
                    Destroy(gameObject, destroytime);
                    gameObject.layer=LayerMask.NameToLayer("COLL_ITEM");
                    gameObject.tag = "COLL_ITEM";

                    sfx.clip = ad[1];
                    int chkmusic = EncryptedPlayerPrefs.GetInt("MUSIC", 1);
                    if( chkmusic == 1 ){
                        sfx.Play();
                    }
                }
            }
        }

        //wall
        if(coll.gameObject.tag.Equals("WALL")){
            // The WALL check sits outside the ITEM gate, so it also runs for spent or hinged
            // weapons. The game ends only in count mode with no weapons left, a YOU object
            // present, and the boss not finished. For example, weaponnum 0 ends the game, while
            // weaponnum 1 just removes this weapon. The && order means EnemyCtrl2.instance is only
            // read once the first three conditions hold.
            if(EnemyGen.instance.isCountmode == true && EnemyGen.instance.weaponnum <= 0 && GameObject.FindGameObjectWithTag("YOU")!=null && !EnemyCtrl2.instance.isBossFinish){
                // isKor picks the Korean message; otherwise the English one is shown.
                if(GameCtrl.instance.isKor){
                    GameCtrl.instance.ShowInfo("무기를 모두 사용했습니다..");
                }else{
                    GameCtrl.instance.ShowInfo("USE ALL WEAPON..");
                }
                GameCtrl.instance.GameOver();

            }
            // Destroys the weapon at once, without the destroytime delay, whether or not the game
            // ended above.
            Destroy(gameObject);
        }
    }
}
