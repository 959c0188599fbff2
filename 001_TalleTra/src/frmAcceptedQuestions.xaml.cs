using Xamarin.Forms;

namespace TalleTra
{
	public partial class frmAcceptedQuestions : ContentPage
    {
        /// <summary>
        /// Wires one tap handler per answer row A to L, plus the three mood rows. Each handler
        /// rewrites all twelve answer values of the current question so that exactly one is "Yes"
        /// and the other eleven are "No". This is what keeps the question single-choice. If a new
        /// answer letter is added, every handler must also set it to "No", or an earlier "Yes" on
        /// it would survive alongside the new choice.
        /// </summary>
        public void RadioTapGatures()
        {
            TapGestureRecognizer A = new TapGestureRecognizer();
            A.Tapped += (s, e) =>
            {
                // i counts positions in ObsebSurveyQuestions, so only the item at index
                // iQuestionPosition is touched. If iQuestionPosition is outside the collection,
                // nothing changes, but the display is still refreshed.
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        // Questions of any other answer type are left untouched by a tap.
                        // FillQuestions still runs for them.
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            // The tapped option becomes "Yes" and all others become "No". All
                            // twelve are written, so a prior "Yes" on a different option is always
                            // cleared.
                            newitem.AnswerAValue = "Yes";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                // The refresh comes after the values are written, so the redrawn question reflects
                // the new choice.
                FillQuestions();
            };
            // Each call adds another recognizer to the row rather than replacing one. If this
            // method runs more than once, every tap fires the handler once per registration.
            stackAnswerA.GestureRecognizers.Add(A);
        
            TapGestureRecognizer B = new TapGestureRecognizer();
            B.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "Yes";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerB.GestureRecognizers.Add(B);

            TapGestureRecognizer C = new TapGestureRecognizer();
            C.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "Yes";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerC.GestureRecognizers.Add(C);

            TapGestureRecognizer D = new TapGestureRecognizer();
            D.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "Yes";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerD.GestureRecognizers.Add(D);

            TapGestureRecognizer E = new TapGestureRecognizer();
            E.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "Yes";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerE.GestureRecognizers.Add(E);

            TapGestureRecognizer F = new TapGestureRecognizer();
            F.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "Yes";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerF.GestureRecognizers.Add(F);

            TapGestureRecognizer G = new TapGestureRecognizer();
            G.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "Yes";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerG.GestureRecognizers.Add(G);

            TapGestureRecognizer H = new TapGestureRecognizer();
            H.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "Yes";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerH.GestureRecognizers.Add(H);

            TapGestureRecognizer I = new TapGestureRecognizer();
            I.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "Yes";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerI.GestureRecognizers.Add(I);
        
            TapGestureRecognizer J = new TapGestureRecognizer();
            J.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "Yes";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerJ.GestureRecognizers.Add(J);

            TapGestureRecognizer K = new TapGestureRecognizer();
            K.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "Yes";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerK.GestureRecognizers.Add(K);

            TapGestureRecognizer L = new TapGestureRecognizer();
            L.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "Yes";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackAnswerL.GestureRecognizers.Add(L);

            // The mood rows reuse the first three answer slots. Happy records option A, Ok records
            // B and NotHappy records C, so a mood tap and a tap on the matching lettered row store
            // the same result.
            TapGestureRecognizer happy = new TapGestureRecognizer();
            happy.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "Yes";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackInnerHappy.GestureRecognizers.Add(happy);

            // Ok records the answer in slot B, the same as tapping stackAnswerB.
            TapGestureRecognizer Ok = new TapGestureRecognizer();
            Ok.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "Yes";
                            newitem.AnswerCValue = "No";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackInnerOk.GestureRecognizers.Add(Ok);

            // NotHappy records the answer in slot C, the same as tapping stackAnswerC.
            TapGestureRecognizer NotHappy = new TapGestureRecognizer();
            NotHappy.Tapped += (s, e) =>
            {
                int i = 0;
                foreach (var newitem in this.ObsebSurveyQuestions)
                {
                    if (iQuestionPosition == i)
                    {
                        if (newitem.AnswerType == TalleTra.General.Common.SingleOptionName)
                        {
                            newitem.AnswerAValue = "No";
                            newitem.AnswerBValue = "No";
                            newitem.AnswerCValue = "Yes";
                            newitem.AnswerDValue = "No";
                            newitem.AnswerEValue = "No";

                            newitem.AnswerFValue = "No";
                            newitem.AnswerGValue = "No";
                            newitem.AnswerHValue = "No";
                            newitem.AnswerIValue = "No";
                            newitem.AnswerJValue = "No";
                            newitem.AnswerKValue = "No";
                            newitem.AnswerLValue = "No";
                        }
                    }
                    i++;
                }

                FillQuestions();
            };
            stackInnerNotHappy.GestureRecognizers.Add(NotHappy);

        }

        /// <summary>
        /// Wires the ten rating points. Tapping point n stores n in iSliderRange and then calls
        /// SliderPosition(n), so the stored value and the shown position always agree. Like
        /// RadioTapGatures, each call adds recognizers rather than replacing them.
        /// </summary>
        public void SliderTapGatures()
        {

            TapGestureRecognizer A = new TapGestureRecognizer();
            A.Tapped += (s, e) =>
            {
                // iSliderRange is assigned before SliderPosition is called, so the recorded value
                // is already updated when the position is redrawn.
                iSliderRange = 1;
                SliderPosition(1);
            };
            StackSlider1.GestureRecognizers.Add(A);

            TapGestureRecognizer B = new TapGestureRecognizer();
            B.Tapped += (s, e) =>
            {
                iSliderRange = 2;
                SliderPosition(2);
            };
            StackSlider2.GestureRecognizers.Add(B);

            TapGestureRecognizer C = new TapGestureRecognizer();
            C.Tapped += (s, e) =>
            {
                iSliderRange = 3;
                SliderPosition(3);
            };
            StackSlider3.GestureRecognizers.Add(C);

            TapGestureRecognizer D = new TapGestureRecognizer();
            D.Tapped += (s, e) =>
            {
                iSliderRange = 4;
                SliderPosition(4);
            };
            StackSlider4.GestureRecognizers.Add(D);

            TapGestureRecognizer E = new TapGestureRecognizer();
            E.Tapped += (s, e) =>
            {
                iSliderRange = 5;
                SliderPosition(5);
            };
            StackSlider5.GestureRecognizers.Add(E);

            TapGestureRecognizer F = new TapGestureRecognizer();
            F.Tapped += (s, e) =>
            {
                iSliderRange = 6;
                SliderPosition(6);
            };
            StackSlider6.GestureRecognizers.Add(F);

            TapGestureRecognizer G = new TapGestureRecognizer();
            G.Tapped += (s, e) =>
            {
                iSliderRange = 7;
                SliderPosition(7);
            };
            StackSlider7.GestureRecognizers.Add(G);

            TapGestureRecognizer H = new TapGestureRecognizer();
            H.Tapped += (s, e) =>
            {
                iSliderRange = 8;
                SliderPosition(8);
            };
            StackSlider8.GestureRecognizers.Add(H);

            TapGestureRecognizer I = new TapGestureRecognizer();
            I.Tapped += (s, e) =>
            {
                iSliderRange = 9;
                SliderPosition(9);
            };
            StackSlider9.GestureRecognizers.Add(I);

            TapGestureRecognizer J = new TapGestureRecognizer();
            J.Tapped += (s, e) =>
            {
                // Ten is the highest value a tap can record, which matches the largest scale
                // SliderVisible can show.
                iSliderRange = 10;
                SliderPosition(10);
            };
            StackSlider10.GestureRecognizers.Add(J);
        }

        /// <summary>
        /// Shows only as many rating points as the question allows. Points 1 to 4 are never changed
        /// here, so they keep whatever visibility they already have. Only 5 through 10 are
        /// switched, and each point is visible exactly when its number is at most iPosition. For
        /// example, 7 shows points 5, 6 and 7 and hides 8, 9 and 10. A value outside 5..10 matches
        /// no branch and leaves every point as it was.
        /// </summary>
        private void SliderVisible(int iPosition)
        {
            // The branches are separate ifs rather than else-ifs. At most one can match because
            // each tests a different value of iPosition.
            if (iPosition == 5)
            {
                StackSlider5.IsVisible = true;
                StackSlider6.IsVisible = false;
                StackSlider7.IsVisible = false;
                StackSlider8.IsVisible = false;
                StackSlider9.IsVisible = false;
                StackSlider10.IsVisible = false;
            }
            if (iPosition == 6)
            {
                StackSlider5.IsVisible = true;
                StackSlider6.IsVisible = true;
                StackSlider7.IsVisible = false;
                StackSlider8.IsVisible = false;
                StackSlider9.IsVisible = false;
                StackSlider10.IsVisible = false;
            }
            if (iPosition == 7)
            {
                StackSlider5.IsVisible = true;
                StackSlider6.IsVisible = true;
                StackSlider7.IsVisible = true;
                StackSlider8.IsVisible = false;
                StackSlider9.IsVisible = false;
                StackSlider10.IsVisible = false;
            }
            if (iPosition == 8)
            {
                StackSlider5.IsVisible = true;
                StackSlider6.IsVisible = true;
                StackSlider7.IsVisible = true;
                StackSlider8.IsVisible = true;
                StackSlider9.IsVisible = false;
                StackSlider10.IsVisible = false;
            }
            if (iPosition == 9)
            {
                StackSlider5.IsVisible = true;
                StackSlider6.IsVisible = true;
                StackSlider7.IsVisible = true;
                StackSlider8.IsVisible = true;
                StackSlider9.IsVisible = true;
                StackSlider10.IsVisible = false;
            }
            // This is the upper bound. With 10, every switchable point is shown.
            if (iPosition == 10)
            {
                
                StackSlider5.IsVisible = true;
                StackSlider6.IsVisible = true;
                StackSlider7.IsVisible = true;
                StackSlider8.IsVisible = true;
                StackSlider9.IsVisible = true;
                StackSlider10.IsVisible = true;
            }
        }
    }
}
