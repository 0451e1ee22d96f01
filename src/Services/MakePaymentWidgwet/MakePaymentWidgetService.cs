/*
 * Produces the markup of a card payment form as one HTML string, with the form's action URL as the
 * only input that varies. The form has three sections (booking details, payment details and
 * billing address), each a list of labelled inputs or selects, followed by a submit button.
 * Nothing here reads, checks or stores the entered data. The browser submits each field to the
 * action URL under its name attribute, so whatever handles that URL receives keys such as
 * FirstName, BookingRef, Amount, CardNumber, Cvv, Exp and PostalCode, and renaming a name
 * attribute changes that key.
 */
using System;

namespace Torvovex.Utilities.PaymentWidget.Services.MakePaymentWidgwet
{
    /// <summary>
    /// Holds no state, so one instance can serve any number of calls, and every call with the same
    /// action returns an identical string.
    /// </summary>
    public class MakePaymentWidgetService : IMakePaymentWidgetService
    {
        /// <summary>
        /// The action defaults to /Home/Subscribe and becomes the form's action attribute. Each
        /// label's for attribute matches its control's id, which ties a click on the label text to
        /// that control, so renaming an id means renaming the matching for as well. The button has
        /// no type attribute and therefore acts as the form's submit button, which is the standard
        /// HTML default for a button inside a form.
        /// </summary>
        public string MakePaymentWidgetHtml(string action = "/Home/Subscribe")
        {
            // Only the first string segment is interpolated. The long second part is a verbatim
            // string, where each doubled quote yields one quote and braces are plain text, so
            // inserting a value there needs its own interpolated segment. In both selects the
            // first option is empty, selected and disabled, so the select sends no value until the
            // user picks another option. After that, CardType sends one of 1 to 7 and Country one
            // of 1 to 3, the option values rather than their visible text. The Email input has
            // type email, so the browser checks its syntax before submitting a non-empty value.
            return
                $"<form action=\"{action}\" class=\"make-payment__form\">" +
                @"

                    <div class=""make-payment__sections"">

                        <div class=""make-payment__section"">

                            <div class=""make-payment__section-heading heading heading_size_12 heading_theme_2 heading_uppercase"">1. Booking details</div>

                            <div class=""make-payment__items"">

                                <div class=""make-payment__item make-payment__item_xs"">
                                    <label for=""make-payment-first-name"" class=""form-label"">First Name*</label>
                                    <input id = ""make-payment-first-name"" name=""FirstName"" type=""text"" class=""input input_small"" placeholder=""John"">
                                </div>

                                <div class=""make-payment__item make-payment__item_xs"">
                                    <label for=""make-payment-last-name"" class=""form-label"">Last Name*</label>
                                    <input id = ""make-payment-last-name"" name=""LastName"" type=""text"" class=""input input_small"" placeholder=""Brown"">
                                </div>

                                <div class=""make-payment__item make-payment__item_xs"">
                                    <label for=""make-payment-booking-ref"" class=""form-label"">Booking Referance*</label>
                                    <input id = ""make-payment-booking-ref"" name=""BookingRef"" type=""text"" class=""input input_small"" placeholder=""Located on your booking confirmation"">
                                </div>

                                <div class=""make-payment__item make-payment__item_xs"">
                                    <label for=""make-payment-amount"" class=""form-label"">Amount*</label>
                                    <input id = ""make-payment-amount"" name=""Amount"" type=""text"" class=""input input_small"" placeholder=""Amount"">
                                </div>

                                <div class=""make-payment__item make-payment__item_sm"">
                                    <label for=""make-payment-contact-no"" class=""form-label"">Contact No*</label>
                                    <input id = ""make-payment-contact-no"" name=""ContactNo"" type=""text"" class=""input input_small"">
                                </div>

                                <div class=""make-payment__item make-payment__item_sm"">
                                    <label for=""make-payment-email"" class=""form-label"">Email*</label>
                                    <input id = ""make-payment-email"" name=""Email"" type=""email"" class=""input input_small"" placeholder=""sampleuser @mail.example"">
                                </div>

                            </div>

                        </div>

                        <div class=""make-payment__section"">

                            <div class=""make-payment__section-heading heading heading_size_12 heading_theme_2 heading_uppercase"">2. Payment details</div>

                            <div class=""make-payment__items"">

                                <div class=""make-payment__item make-payment__item_sm"">
                                    <label for=""make-payment-card-holder-name"" class=""form-label"">Card Holder Name*</label>
                                    <input id = ""make-payment-card-holder-name"" name=""CardHolderName"" type=""text"" class=""input input_small"" placeholder=""Name as it appears on the card"">
                                </div>

                                <div class=""make-payment__item make-payment__item_sm"">
                                    <label for=""make-payment-card-type"" class=""form-label"">Card Type*</label>
                                    <select id = ""make-payment-card-type"" name=""CardType"" class=""input input_small"">
                                        <option value = """" selected disabled>Please select your card type</option>
                                        <option value = ""1"">Master credit</option>
                                        <option value = ""2"">Master debit</option>
                                        <option value = ""3"">Visa credit</option>
                                        <option value = ""4"">Visa debit</option>
                                        <option value = ""5"">American express</option>
                                        <option value = ""6"">Maestro</option>
                                          <option value = ""7"">Visa electron</option>
                                    </select>
                                </div>

                                <div class=""make-payment__item make-payment__item_sm"">
                                    <label for=""make-payment-card-number"" class=""form-label"">Card Number*</label>
                                    <input id = ""make-payment-card-number"" name=""CardNumber"" type=""text"" class=""input input_small"" placeholder=""0000  0000  0000  0000"">
                                </div>

                                <div class=""make-payment__item make-payment__item_xs"">
                                    <label for=""make-payment-cvv"" class=""form-label"">CVV No*</label>
                                    <input id = ""make-payment-cvv"" name=""Cvv"" type=""text"" class=""input input_small"" placeholder=""123"">
                                </div>

                                <div class=""make-payment__item make-payment__item_xs"">
                                    <label for=""make-payment-exp"" class=""form-label"">Expiry Month & Year*</label>
                                    <input id = ""make-payment-exp"" name=""Exp"" type=""text"" class=""input input_small"" placeholder=""08/22"">
                                </div>

                            </div>

                        </div>

                        <div class=""make-payment__section"">

                            <div class=""make-payment__section-heading heading heading_size_12 heading_theme_2 heading_uppercase"">3. Billing address</div>

                            <div class=""make-payment__items"">

                                <div class=""make-payment__item"">
                                    <label for=""make-payment-address-1"" class=""form-label"">Address 1*</label>
                                    <input id = ""make-payment-address-1"" name=""Address1"" type=""text"" class=""input input_small"">
                                </div>

                                <div class=""make-payment__item make-payment__item_sm"">
                                    <label for=""make-payment-address-2"" class=""form-label"">Address 2*</label>
                                    <input id = ""make-payment-address-2"" name=""Address2"" type=""text"" class=""input input_small"">
                                </div>

                                <div class=""make-payment__item make-payment__item_sm"">
                                    <label for=""make-payment-address-3"" class=""form-label"">Address 3*</label>
                                    <input id = ""make-payment-address-3"" name=""Address3"" type=""text"" class=""input input_small"">
                                </div>

                                <div class=""make-payment__item make-payment__item_xs"">
                                    <label for=""make-payment-city"" class=""form-label"">City*</label>
                                    <input id = ""make-payment-city"" name=""City"" type=""text"" class=""input input_small"">
                                </div>

                                <div class=""make-payment__item make-payment__item_xs"">
                                    <label for=""make-payment-postal-code"" class=""form-label"">Postal Code*</label>
                                    <input id = ""make-payment-postal-code"" name=""PostalCode"" type=""text"" class=""input input_small"">
                                </div>

                                <div class=""make-payment__item make-payment__item_sm"">
                                    <label for=""make-payment-country"" class=""form-label"">Country*</label>
                                    <select id = ""make-payment-country"" name=""Country"" class=""input input_small"">
                                        <option value = """" selected disabled>Select</option>
                                        <option value = ""1"">Country 1</option>
                                        <option value = ""2"">Country 2</option>
                                        <option value = ""3"">Country 3</option>
                                    </select>
                                </div>

                            </div>

                        </div>

                    </div>

                    <button class=""make-payment__submit btn"">Make Payment</button>

                </form>";
        }
    }
}
