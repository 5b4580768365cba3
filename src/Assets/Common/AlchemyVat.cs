/*
 * Runs one alchemy conversion. A vat holds input contents and an accumulating targetResource, and
 * Convert moves a slice of input into output each tick, using rates from ConversionData. LoadVat
 * starts a run, and GenerateConversionData rebuilds the rates from whatever input remains.
 * conversionData is not serialized, so on a deserialized vat it is null until regenerated. When
 * the input runs out, Convert records metrics and quest progress and may auto-claim and reload
 * through the vat's slot; FinishConverting then clears input and rates, while the output waits for
 * ClaimResources.
 */
using UnityEngine;
using System;

[Serializable]
public class AlchemyVat {

        /// <summary>
        /// Input still to be converted; null when the vat is empty or has finished.
        /// </summary>
        public Resource contents;
        /// <summary>
        /// Output accumulated so far. LoadVat starts it at 0, and it survives FinishConverting
        /// until it is claimed.
        /// </summary>
        public Resource targetResource;
        /// <summary>
        /// Convert does nothing while this is false, even if contents are present.
        /// </summary>
        public bool converting;


        /// <summary>
        /// Rates are not saved with the vat, so GenerateConversionData must run before Convert or
        /// GetExpectedTimeToComplete on a deserialized vat that still has contents.
        /// </summary>
        [NonSerialized]
        public ConversionData conversionData;

        public AlchemyVat()
        {
                contents = null;
        }

        /// <summary>
        /// Hands the accumulated output to the player. The automatic path (fromButton false) shows
        /// a popup and resets the vat fully; the button path keeps a running conversion going.
        /// </summary>
        public void ClaimResources(GameManager GM, bool fromButton = false)
        {
                GM.player.GainResource(targetResource, GM, true);
                
                if (!fromButton)
                {
                        GM.PopUpBox("Emptied Alchemy Vat", "You pulled " + DisplayConversions.Display_KMBT(targetResource.amount) + " " + targetResource.DisplayName() + " out of that alchemy vat", 1, Feature.alchemy, "", targetResource.DisplaySprite());
                        targetResource = null;
                        contents = null;
                        converting = false;
                        return;
                }

                //don't clear out old data if they keep going
                if (contents == null)
                {
                        targetResource = null;
                        return;
                }
                // Input at or below 0.01 counts as finished, so near-empty leftovers are dropped
                // instead of converted.
                if (contents.amount <= 0.01)
                {
                        contents = null;
                        targetResource = null;
                        return;
                }

                if (targetResource != null)
                {
                        // While input remains, the same target object is kept with a tiny positive
                        // amount, so Convert can keep adding to it without meeting a null target.
                        targetResource.amount = 0.000001;
                }

        }

        /// <summary>
        /// Advances the conversion by duration and returns true only in the call where the input
        /// runs out.
        /// </summary>
        public bool Convert(float duration, GameManager GM)
        {
                if (contents == null)
                {
                        converting = false;
                        return false;
                }
                
                // Empty input is cleared and the vat stopped here, before any division by the
                // rates below.
                if (contents.amount <= 0)
                {
                        contents = null;
                        converting = false;
                        return false;
                }

                if (!converting)
                {
                        return false;
                }

                double sourceLossAmount;
                double targetGainAmount;
                bool vatDone = false;

                // If more input remains than this step consumes, the step is partial; otherwise it
                // is the last step. With a loss of 2/s, a gain of 1/s and a duration of 0.5,
                // contents of 10 drop to 9 and the output gains 0.5 × passiveBonus.
                if (contents.amount > conversionData.sourceLossPerSecond * duration)
                {
                        sourceLossAmount = conversionData.sourceLossPerSecond * duration;
                        contents.amount -= sourceLossAmount;

                        targetGainAmount = conversionData.targetGainPerSecond * duration * GM.alchemyMgr.passiveBonus;

                        // A NaN gain, such as from 0/0 rates, ends the run: contents are zeroed
                        // and the vat is marked done.
                        if (Double.IsNaN(targetGainAmount))
                        {
                                targetGainAmount = 0;
                                contents.amount = 0;
                                vatDone = true;
                        }

                        targetResource.amount += targetGainAmount;
                }
                else //contents will empty this round
                {
                        sourceLossAmount = contents.amount; 

                        // This is the time actually needed for the remainder, so the last step
                        // gains only for that long. Contents of 0.6 at a loss of 2/s take 0.3 s
                        // and, at a gain of 1/s, yield 0.3. This branch does not apply
                        // passiveBonus.
                        double time = sourceLossAmount / conversionData.sourceLossPerSecond;

                        targetGainAmount = conversionData.targetGainPerSecond * time;

                        if (Double.IsNaN(targetGainAmount))
                        {
                                targetGainAmount = 0;
                        }
                        

                        targetResource.amount += targetGainAmount;
                        contents.amount = 0;

                        vatDone = true;
                }

                // The metrics calls read contents.type here, before FinishConverting sets contents
                // to null, and record this step's amounts.
                GM.player.alchemist.AddToResourceMetrics(false, contents.type, sourceLossAmount);
                GM.player.alchemist.AddToResourceMetrics(true, targetResource.type, targetGainAmount);
                GM.player.quester.ApplyQuestProgress(QuestType.alchemyConvert, sourceLossAmount);

                // Alchemy XP scales with this step's output and the target tier stored in
                // ConversionData.
                GM.alchemyMgr.GainAlchemyXP(targetGainAmount, conversionData.targetTier);
                GM.cheevMgr.CheckCheevProgress(4050);

                if (vatDone)
                {
                        // With purchase 72 owned, a finished vat claims its output through the
                        // popup path, which clears the vat, and is then passed to its slot's
                        // LoadVat.
                        if (GM.player.GetPurchase(72).purchased > 0)
                        {
                                ClaimResources(GM);
                                GetSlot(GM).LoadVat(this);
                        }
                        
                        // Runs for every finished run, after any auto-claim and reload.
                        FinishConverting(); 
                        return true; //we're done with this round
                }

                return false;
        }

        /// <summary>
        /// Rebuilds the rates from the current contents amount, so the time and rates cover only
        /// what is left. targetResource must be non-null whenever contents has a positive amount.
        /// </summary>
        public void GenerateConversionData(GameManager GM)
        {

                if (contents == null)
                {
                        return;
                }

                // Zero or negative contents end the run instead of building data for 0 input,
                // which would give 0/0 rates.
                if (contents.amount <= 0f)
                {
                        FinishConverting();
                        return;
                }

                conversionData = new ConversionData(GM, contents.type, targetResource.type, contents.amount);
                
        }

        /// <summary>
        /// Requires non-null contents. With 100 units of input and a rate of 0.5 it returns 50.
        /// </summary>
        public double GetExpectedReturn(double exchangeRate)
        {
                return contents.amount * exchangeRate;
        }
 
        /// <summary>
        /// Seconds left is input divided by the loss rate: 9 units at 2 per second gives 4.5. Null
        /// or empty input returns 0 without touching conversionData.
        /// </summary>
        public float GetExpectedTimeToComplete(GameManager GM)
        {
                if (contents == null)
                {
                        return 0;
                }

                if (contents.amount <= 0)
                {
                        return 0;
                }

                return (float)(contents.amount / conversionData.sourceLossPerSecond);
        }

        /// <summary>
        /// Formats the output amount when output is true and the input amount otherwise. Null or
        /// non-positive amounts give an empty string, while the 0.000001 left by ClaimResources is
        /// positive and still goes to Display_KMBT.
        /// </summary>
        public string GetResourceAmountString(bool output)
        {
                if (output)
                {
                        if (targetResource == null)
                        {
                                return "";
                        }
                        if (targetResource.amount <= 0)
                        {
                                return "";
                        }
                        return DisplayConversions.Display_KMBT(targetResource.amount);
                }
                else
                {
                        if (contents == null)
                        {
                                return "";
                        }
                        if (contents.amount <= 0)
                        {
                                return "";
                        }

                        return DisplayConversions.Display_KMBT(contents.amount);
                }
                
        }

        /// <summary>
        /// Searches the manager's slots linearly, comparing by reference, and returns null if no
        /// slot holds this vat.
        /// </summary>
        public AlchemizerSlot GetSlot(GameManager GM)
        {
                foreach (AlchemizerSlot slot in GM.alchemyMgr.alchemizerSlot)
                {
                        if (slot.alchemyVat == this)
                        {
                                return slot;
                        }
                }

                return null;
        }

        /// <summary>
        /// Starts a run: the input replaces contents, the output restarts at 0 of resOut, and the
        /// vat is marked converting. Any earlier output object the vat still held is replaced.
        /// </summary>
        public void LoadVat(Resource resIn, ResourceType resOut, ConversionData data)
        {
                contents = resIn;
                targetResource = new Resource(resOut, 0);
                conversionData = data;   
                converting = true;   
        }

        /// <summary>
        /// Clears input and rates but not targetResource, which is left for ClaimResources.
        /// </summary>
        public void FinishConverting()
        {
                converting = false;
                contents = null;
                conversionData = null;
        }
}

/// <summary>
/// Derived numbers for one conversion, all computed once in the constructor from the input and
/// output types, the input amount and the alchemy manager's current rates.
/// </summary>
public class ConversionData
{
        public float totalTime;
        public Resource totalCost;
        public int targetTier;
        public double amountOut;
        public double sourceLossPerSecond;
        public double targetGainPerSecond;
        public bool transmute;

        //constructor
        public ConversionData(GameManager GM, ResourceType typeIn, ResourceType typeOut, double amountIn)
        {
                ResourceType costType = ResourceType.mullets;
                double resourceMultiplier = 1;
                double costAmount;

                // Basic tier comes from the resource's basic type; GetResourceTier gives the tier
                // inside that type. The two differences choose the mode and scale cost, time and
                // output.
                int startTier = CustomFunctions.GetBasicResourceTypeTier(CustomFunctions.GetResourceBasicType(typeIn));
                int targetBasicTier = CustomFunctions.GetBasicResourceTypeTier(CustomFunctions.GetResourceBasicType(typeOut));

                int basicTierDif = startTier - targetBasicTier;

                int startFancyTier = CustomFunctions.GetResourceTier(typeIn);
                targetTier = CustomFunctions.GetResourceTier(typeOut);

                int fancyTierDif =  startFancyTier - targetTier;

                // An equal tier inside the type means the transmogrify rates apply; any difference
                // there uses the transmute rates.
                transmute = true;
                if (fancyTierDif == 0)
                {
                        transmute = false;
                        // The cost resource and its divisor follow the target's basic tier. Tiers
                        // without a case keep mullets with a divisor of 1.
                        switch (targetBasicTier)
                        {
                                case 4:
                                        costType = ResourceType.mullets2;
                                        resourceMultiplier = 6;
                                        break;
                                case 5:
                                        costType = ResourceType.mullets3;
                                        resourceMultiplier = 36;
                                        break;
                                case 6:
                                        costType = ResourceType.mullets4;
                                        resourceMultiplier = 100;
                                        break;
                                case 7:
                                         costType = ResourceType.mullets4;
                                        resourceMultiplier = 70;
                                        break;
                        }
                        
                }
                else
                {
                        // Transmute prices by the target's tier inside its type instead, and has
                        // no case for tier 7.
                        switch (targetTier)
                        {
                                case 4:
                                        costType = ResourceType.mullets2;
                                        resourceMultiplier = 6;
                                        break;
                                case 5:
                                        costType = ResourceType.mullets3;
                                        resourceMultiplier = 36;
                                        break;
                                case 6:
                                        costType = ResourceType.mullets4;
                                        resourceMultiplier = 100;
                                        break;
                        }       
                }


                float speedMultiplier = 1; //how much base speed does this take
                double costMultiplier = 1; //how much do you need to spend to convert 1

                // The starting basic tier sets the base time and cost factors; tiers outside 2–7
                // keep 1 and 1.
                switch(startTier)
                {
                        case 2: //stone //mark 2
                                speedMultiplier = 1;
                                costMultiplier = 1;
                                break;
                        case 3: //ore //mark 3
                                speedMultiplier = 2;
                                costMultiplier = 2;
                                break;
                        case 4: //runestone //mark 4
                                speedMultiplier = 4;
                                costMultiplier = 5;
                                break;
                        case 5: //blueprint //mark 5
                                speedMultiplier = 7;
                                costMultiplier = 12;
                                break;
                        case 6: //antimatter //mark 6
                                speedMultiplier = 11;
                                costMultiplier = 28;
                                break;
                        case 7: //singularity //mark 7
                                speedMultiplier = 16;
                                costMultiplier = 64;
                                break;
                }

                // The starting inner tier multiplies both factors. For example, a basic tier 4
                // input at inner tier 2 ends with a speed factor of 4 × 4 = 16 and a cost factor
                // of 5 × 6 = 30.
                switch(startFancyTier)
                {
                        case 0:
                                speedMultiplier *= 1;
                                costMultiplier *= 1;
                                break;
                        case 1:
                                speedMultiplier *= 2;
                                costMultiplier *= 2;
                                break;
                        case 2:
                                speedMultiplier *= 4;
                                costMultiplier *= 6;
                                break;
                        case 3: 
                                speedMultiplier *= 10;
                                costMultiplier *= 18;
                                break;
                        case 4: 
                                speedMultiplier *= 20;
                                costMultiplier *= 54;
                                break;
                        case 5: 
                                speedMultiplier *= 40;
                                costMultiplier *= 200;
                                break;
                }

                //increment base speed and cost by 1.45 & 1.75 - more expensive to exchange more different resources
                speedMultiplier *= Mathf.Pow(1.45f, Math.Abs(basicTierDif));
                // Both gap scalings apply in either mode. A basic tier gap of 2 multiplies time by
                // 1.45² = 2.1025 and cost by 1.75² = 3.0625.
                costMultiplier *= Mathf.Pow(1.75f, Math.Abs(basicTierDif));

                double exchangeMult;
                //increment base speed and cost by 1.45 & 1.75 - more expensive to exchange more different resource types inside a basic type
                speedMultiplier *= Mathf.Pow(1.45f, Math.Abs(fancyTierDif));
                costMultiplier *= Mathf.Pow(1.75f, Math.Abs(fancyTierDif));

                if (transmute)
                {
                        // A negative difference means the target tier is higher, and a power with
                        // a negative exponent divides. For example, an up rate of 10 and a
                        // difference of −1 give amountOut = amountIn × 0.1.
                        if (fancyTierDif < 0)
                        {
                                exchangeMult = System.Math.Pow(GM.alchemyMgr.currentTransmuteExchangeUp, fancyTierDif);
                                amountOut = amountIn * exchangeMult;
                        }
                        else
                        {
                                exchangeMult = System.Math.Pow(GM.alchemyMgr.currentTransmuteExchangeDown, fancyTierDif);
                                amountOut = amountIn * exchangeMult;
                        }

                        // Cost and time are both linear in amountIn and are divided by the
                        // manager's current cost and speed factors.
                        costAmount = amountIn * costMultiplier / GM.alchemyMgr.currentTransmuteCost;

                        totalTime = speedMultiplier * (float)amountIn / (float)GM.alchemyMgr.currentTransmuteSpeed;
                }
                else
                {
                        // The same rule as transmute, using the basic tier difference and the
                        // transmogrify rates.
                        if (basicTierDif < 0)
                        {
                                exchangeMult = System.Math.Pow(GM.alchemyMgr.currentTransmogrifyExchangeUp, basicTierDif);
                                amountOut = amountIn * exchangeMult;
                        }
                        else
                        {
                                exchangeMult = System.Math.Pow(GM.alchemyMgr.currentTransmogrifyExchangeDown, basicTierDif);
                                amountOut = amountIn * exchangeMult;
                        }  

                        costAmount = amountIn * costMultiplier / GM.alchemyMgr.currentTransmogrifyCost;

                        totalTime = speedMultiplier * (float)amountIn / (float)GM.alchemyMgr.currentTransmogrifySpeed;       
                }

                
                // The divisor converts the raw cost into the chosen cost resource: a raw cost of
                // 360 with a divisor of 36 becomes 10 mullets3.
                costAmount /= resourceMultiplier;
                totalCost = new Resource(costType, costAmount);
                // Because totalTime is proportional to amountIn, the loss rate equals the current
                // speed factor / speedMultiplier whatever the amount, and an amountIn of 0 makes
                // both rates 0/0 = NaN. Worked trace: basic tier 3 to 2, inner tiers both 0, 100
                // input, transmogrify speed 10 and cost 1 give a speed factor of 2 × 1.45 = 2.9, a
                // time of 29, a loss of about 3.45/s and a cost of 100 × 3.5 = 350 mullets.
                sourceLossPerSecond = amountIn / totalTime;
                targetGainPerSecond = amountOut / totalTime;

        }
}
