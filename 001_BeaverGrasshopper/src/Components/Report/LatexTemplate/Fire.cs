/*
 * Holds LaTeX report templates for the fire-resistance checks of timber members and returns one
 * template for a given check. A static dictionary keyed by the FireOptions enum from
 * BeaverCore.Results maps each check to a LatexFormat holding one or two template strings.
 * GetLatexEquation looks up the check and picks the primary or the secondary string. Tokens in
 * braces such as {NUM_ETA_VAL} or {KCRIT_CONDITION} are returned unchanged, so the caller must
 * replace them with numbers. The only shared state is the map, which is built once at type
 * initialisation, so calls need no set order.
 */
using System.Collections.Generic;
using BeaverCore.Results;

namespace BeaverGrasshopper.Components.Report.LatexTemplate
{
    /// <summary>
    /// Static class with no instance state. Every template follows the same layout: a section on
    /// cross-section reduction (fire rating, charring parameters, char depth, original and
    /// effective b and h), then the stress, strength and design-ratio lines for the check, then a
    /// legend of symbols. Because the strings are verbatim literals, backslashes are not escape
    /// characters: each written backslash reaches the output as written, so a run of six stays six
    /// characters. The line breaks and leading indentation inside each literal are also part of the
    /// returned text.
    /// </summary>
    public static class Fire
    {
        /// <summary>
        /// The map is built once when the class is first used and is never changed afterwards,
        /// so every call reads the same entries. It is filled with collection-initializer
        /// syntax, which calls Add for each pair. A repeated FireOptions key would therefore throw
        /// while the type initialises, and every later use of Fire would then fail with a
        /// TypeInitializationException. Add each new check under its own enum value. Options with
        /// no entry here fall through to the plain text returned at the bottom of GetLatexEquation.
        /// </summary>
        private static readonly Dictionary<FireOptions, LatexFormat> Mapping = new()
        {
            { FireOptions.Tension, new LatexFormat() { PrimaryFormat =
                @"\\\\\\
                \text{Tension along the grain (EC5 - 6.1.2)}\\\\\\\\\\

                \text{Cross-Section Reduction Due to Fire:}\\\\
                t_{fi,req} = {NUM_RATING_VAL} \text{ minutes}\\\\\\\\\\\\

                \text{Reduction Parameters:}\\\\
                \beta_{n} = {NUM_BN_VAL}\\\\
                k_{0} = {NUM_K0_VAL}\\\\
                d_{0} = {NUM_D0_VAL}\\\\
                d_{char,n} = \beta_{n} \cdot t_{fi,req} + k_{0} \cdot 7 \text{  | EC5.2, 4.2.2(1) }\\\\
                d_{char,n} = {NUM_DELTAFIRE_SUB}\\\\
                d_{char,n} = {NUM_DELTAFIRE_VAL}\\\\\\\\\\\\

                \text{Original dimensions:}\\\\
                \text{b = } {NUM_B_VAL}\\\\
                \text{h = } {NUM_H_VAL}\\\\\\\\\\\\

                \text{Effective dimensions:}\\\\
                \text{b = } {NUM_BE_VAL}\\\\
                \text{h = } {NUM_HE_VAL}\\\\\\\\\\\\

                \sigma_{t,0,d} \leq f_{t,0,d} \text{   | EC5, equation 6.1}\\\\\\\\\\\\

                \sigma_{t,0,d} = \frac{N_{d}}{A}\\\\\\
                \sigma_{t,0,d} = {NUM_SIGMA_SUB}\\\\\\
                \sigma_{t,0,d} = {NUM_SIGMA_VAL}\\\\\\\\\\\\\\\\

                f_{t,0,20} = k_{fi} \cdot f_{t,0,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                f_{t,0,20} = {NUM_FT20_SUB}\\\\\\
                f_{t,0,20} = {NUM_FT20_VAL}\\\\\\\\\\\\\\\\

                f_{t,0,d,fi} = \frac{K_{mod,fi} \cdot f_{t,0,20}}{\gamma_{m,fi}}\\\\\\
                f_{t,0,d,fi} = {NUM_FTD_SUB}\\\\\\
                f_{t,0,d,fi} = {NUM_FTD_VAL}\\\\\\\\\\\\\\\\

                \eta = \frac{\sigma_{t,0,d}}{f_{t,0,d,fi}}\\\\\\
                \eta = {NUM_ETA_SUB}\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio}\\\\
                \sigma_{t,0,d} = \text{Design tensile stress}\\\\
                N_{d} = \text{Design axial load}\\\\
                A = \text{Net cross-sectional}\\\\
                f_{t,0,d,fi} = \text{Design tensile strength in fire}\\\\
                f_{t,0,k} = \text{Characteristic tensile strength (material)}\\\\
                \beta_{n} = \text{Notional charring rate}\\\\
                k_{0} = \text{Time adjustment factor}\\\\
                d_{0} = \text{ Zero-strength layer thickness (or initial char layer thickness)}\\\\
                d_{char,n} = \text{Char depth}\\\\
                k_{fi} = \text{Coefficient}\\\\
                f_{t,0,20} = \text{20% fractile of tensile strength at normal temperature}\\\\
                t_{fi,req} = \text{Required time of fire resistance}\\\\
                \gamma_{m,fi} = \text{Partial factor for timber in fire} \\\\
                b = \text{Smaller cross-sectional dimension}\\\\
                h = \text{Larger cross-sectional dimension}\\\\
                K_{mod,fi} = \text{Modification factor for fire}"
            } },
            { FireOptions.Compression, new LatexFormat()
            {
                PrimaryFormat =
                @"\\\\\\
                \text{Compression along the grain (EC5 - 6.1.4)}\\\\\\\\\\

                \text{Cross-Section Reduction Due to Fire:}\\\\
                 t_{fi,req} = {NUM_RATING_VAL} \text{ minutes}\\\\\\\\\\\\

                \text{Reduction Parameters:}\\\\
                \beta_{n} = {NUM_BN_VAL}\\\\
                k_{0} = {NUM_K0_VAL}\\\\
                d_{0} = {NUM_D0_VAL}\\\\
                d_{char,n} = \beta_{n} \cdot t_{fi,req} + k_{0} \cdot 7 \text{  | EC5.2, 4.2.2(1) }\\\\
                d_{char,n} = {NUM_DELTAFIRE_SUB}\\\\
                d_{char,n} = {NUM_DELTAFIRE_VAL}\\\\\\\\\\\\

                \text{Original dimensions:}\\\\
                \text{b = } {NUM_B_VAL}\\\\
                \text{h = } {NUM_H_VAL}\\\\\\\\\\\\

                \text{Effective dimensions:}\\\\
                \text{b = } {NUM_BE_VAL}\\\\
                \text{h = } {NUM_HE_VAL}\\\\\\\\\\\\

                \sigma_{c,0,d} \leq f_{c,0,d} \text{   | EC5, equation 6.2}\\\\\\\\\\\\

                \sigma_{c,0,d} = \frac{N_{d}}{A_{section}}\\\\\\
                \sigma_{c,0,d} = {NUM_SIGMA_SUB}\\\\\\
                \sigma_{c,0,d} = {NUM_SIGMA_VAL}\\\\\\\\\\\\\\\\
 
                f_{c,0,20} = k_{fi} \cdot f_{c,0,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                f_{c,0,20} = {NUM_FC20_SUB}\\\\\\
                f_{c,0,20} = {NUM_FC20_VAL}\\\\\\\\\\\\\\\\

                f_{c,0,d,fi} = K_{mod,fi} \cdot \frac{f_{c,0,20}}{\gamma_{m,fi}}\\\\\\
                f_{c,0,d,fi} = {NUM_FCD_SUB}\\\\\\
                f_{c,0,d,fi} = {NUM_FCD_VAL}\\\\\\\\\\\\\\\\

                \eta = \frac{\sigma_{c,0,d}}{f_{c,0,d,fi}}\\\\\\
                \eta = {NUM_ETA_SUB}\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio}\\\\
                \sigma_{c,0,d} = \text{Design compressive stress}\\\\
                N_{d} = \text{Design axial load}\\\\
                A_{section} = \text{Cross-sectional}\\\\
                f_{c,0,d,fi} = \text{Design compressive strength in fire}\\\\
                f_{c,0,k} = \text{Characteristic compressive strength (material)}\\\\
                \beta_{n} = \text{Notional charring rate}\\\\
                k_{0} = \text{Time adjustment factor}\\\\
                \gamma_{m,fi} = \text{Partial factor for timber in fire} \\\\
                k_{fi} = \text{Coefficient}\\\\
                f_{c,0,20} = \text{20% fractile of compressive strength at normal temperature}\\\\
                t_{fi,req} = \text{Required time of fire resistance}\\\\
                d_{0} = \text{ Zero-strength layer thickness (or initial char layer thickness)}\\\\
                d_{char,n} = \text{Char depth}\\\\
                b = \text{Smaller cross-sectional dimension}\\\\
                h = \text{Larger cross-sectional dimension}\\\\
                K_{mod,fi} = \text{Modification factor for fire}"
            }},
            { FireOptions.Bending, new LatexFormat() { PrimaryFormat =
                @"\\\\\\
                \text{Bending (EC5 - 6.1.6)}\\\\\\\\\\

                \text{Cross-Section Reduction Due to Fire:}\\\\
                 t_{fi,req} = {NUM_RATING_VAL} \text{ minutes}\\\\\\\\\\\\

                \text{Reduction Parameters:}\\\\
                \beta_{n} = {NUM_BN_VAL}\\\\
                k_{0} = {NUM_K0_VAL}\\\\
                d_{0} = {NUM_D0_VAL}\\\\
                d_{char,n} = \beta_{n} \cdot t_{fi,req} + k_{0} \cdot 7 \text{  | EC5.2, 4.2.2(1) }\\\\
                d_{char,n} = {NUM_DELTAFIRE_SUB}\\\\
                d_{char,n} = {NUM_DELTAFIRE_VAL}\\\\\\\\\\\\

                \text{Original dimensions:}\\\\
                \text{b = } {NUM_B_VAL}\\\\
                \text{h = } {NUM_H_VAL}\\\\\\\\\\\\

                \text{Effective dimensions:}\\\\
                \text{b = } {NUM_BE_VAL}\\\\
                \text{h = } {NUM_HE_VAL}\\\\\\\\\\\\

                \sigma_{m,y,d} = \frac{M_{y,d}}{W_{y}}\\\\\\
                \sigma_{m,y,d} ={NUM_SIGMA_MYD}\\\\\\\\\\\\\\\\

                \sigma_{m,z,d} = \frac{M_{z,d}}{W_{z}}\\\\\\
                \sigma_{m,z,d} ={NUM_SIGMA_MZD}\\\\\\\\\\\\\\\\
                
                f_{m,20} = k_{fi} \cdot f_{m,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                f_{m,20} = {NUM_FM20_SUB}\\\\\\
                f_{m,20} = {NUM_FM20_VAL}\\\\\\\\\\\\\\\\
                
                f_{m,d,fi} = f_{m,y,d,fi} = f_{m,z,d,fi}\\\\
                f_{m,d,fi} = K_{mod,fi} \cdot \frac{f_{m,20}}{\gamma_{m,fi}}\\\\\\
                f_{m,d,fi} = {NUM_FMD_SUB}\\\\\\
                f_{m,d,fi} = {NUM_FMD_VAL}\\\\\\\\\\\\\\\\

                \eta_1 = \frac{\sigma_{m,y,d}}{f_{m,y,d,fi}} + K_m \cdot \frac{\sigma_{m,z,d}}{f_{m,z,d,fi}} \text{   | EC5, equation 6.11}\\\\\\
                \eta_1 = {NUM_ETA1_SUB}\\\\\\
                \eta_1 = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\

                \eta_2 = K_m \cdot \frac{\sigma_{m,y,d}}{f_{m,y,d,fi}} + \frac{\sigma_{m,z,d}}{f_{m,z,d,fi}} \text{   | EC5, equation 6.12}\\\\\\
                \eta_2 = {NUM_ETA2_SUB}\\\\\\
                \eta_2 = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                \eta = \max(\eta_1, \eta_2)\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio} \\\\
                M_{y,d} = \text{Design moment around y-axis} \\\\
                W_{y} = \text{Section modulus around y-axis} \\\\
                M_{z,d} = \text{Design moment around z-axis} \\\\
                W_{z} = \text{Section modulus around z-axis} \\\\
                f_{m,k} = \text{Characteristic bending strength} \\\\
                \sigma_{m,y,d} = \text{Design bending stress in y-direction} \\\\
                \sigma_{m,z,d} = \text{Design bending stress in z-direction} \\\\
                f_{m,y,d,fi} = \text{Design bending strength in fire in y-direction} \\\\
                f_{m,z,d,fi} = \text{Design bending strength in fire in z-direction} \\\\
                \gamma_{m,fi} = \text{Partial factor for timber in fire} \\\\
                \beta_{n} = \text{Notional charring rate}\\\\
                k_{0} = \text{Time adjustment factor}\\\\
                d_{0} = \text{ Zero-strength layer thickness (or initial char layer thickness)}\\\\
                d_{char,n} = \text{Char depth}\\\\
                k_{fi} = \text{Coefficient}\\\\
                f_{m,20} = \text{20% fractile of bending strength at normal temperature}\\\\
                t_{fi,req} = \text{Required time of fire resistance}\\\\
                b = \text{Smaller cross-sectional dimension}\\\\
                h = \text{Larger cross-sectional dimension}\\\\
                K_{mod,fi} = \text{Modification factor for fire}\\\\
                K_m = \text{Redistribution factor}"

            } },
            { FireOptions.Shear, new LatexFormat() { PrimaryFormat =
                @"\\\\\\
                \text{Shear (EC5 - 6.1.7)}\\\\\\\\\\

                \text{Cross-Section Reduction Due to Fire:}\\\\
                 t_{fi,req} = {NUM_RATING_VAL} \text{ minutes}\\\\\\\\\\\\

                \text{Reduction Parameters:}\\\\
                \beta_{n} = {NUM_BN_VAL}\\\\
                k_{0} = {NUM_K0_VAL}\\\\
                d_{0} = {NUM_D0_VAL}\\\\
                d_{char,n} = \beta_{n} \cdot  t_{fi,req} + k_{0} \cdot 7 \text{  | EC5.2, 4.2.2(1) }\\\\
                d_{char,n} = {NUM_DELTAFIRE_SUB}\\\\
                d_{char,n} = {NUM_DELTAFIRE_VAL}\\\\\\\\\\\\

                \text{Original dimensions:}\\\\
                \text{b = } {NUM_B_VAL}\\\\
                \text{h = } {NUM_H_VAL}\\\\\\\\\\\\

                \text{Effective dimensions:}\\\\
                \text{b = } {NUM_BE_VAL}\\\\
                \text{h = } {NUM_HE_VAL}\\\\\\\\\\\\

                \tau_{max} = \frac{3V}{2 b_{ef} h}\\\\\\
                b_{ef} = k_{cr} \cdot b \text{   | EC5, equation 6.13a}\\\\\\
                \tau_{max} = \frac{3V}{2(k_{cr} b) h}\\\\\\\\\\\\\\\\

                \tau_{max,d,y} = \frac{3}{2} \cdot \frac{V_{y}}{k_{cr} \cdot A_{section}}\\\\\\
                \tau_{max,d,y} = {NUM_TAU1_SUB}\\\\\\
                \tau_{max,d,y} = {NUM_TAU1_VAL}\\\\\\\\\\\\\\\\

                \tau_{max,d,z} = \frac{3}{2} \cdot \frac{V_{z}}{k_{cr} \cdot A_{section}}\\\\\\
                \tau_{max,d,z} = {NUM_TAU2_SUB}\\\\\\
                \tau_{max,d,z} = {NUM_TAU2_VAL}\\\\\\\\\\\\\\\\

                f_{v,20} = k_{fi} \cdot f_{v,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                f_{v,20} = {NUM_FV20_SUB}\\\\\\
                f_{v,20} = {NUM_FV20_VAL}\\\\\\\\\\\\\\\\

                f_{v,d,fi} = K_{mod,fi} \cdot \frac{f_{v,20}}{\gamma_{m,fi}}\\\\\\
                f_{v,d,fi} = {NUM_FVD_SUB}\\\\\\
                f_{v,d,fi} = {NUM_FVD_VAL}\\\\\\\\\\\\\\\\

                \eta_1 = \frac{\tau_{max,d,y}}{f_{v,d,fi}}\\\\\\
                \eta_1 = {NUM_ETA1_SUB}\\\\\\
                \eta_1 = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\
                 
                \eta_2 = \frac{\tau_{max,d,z}}{f_{v,d,fi}}\\\\\\
                \eta_2 = {NUM_ETA2_SUB}\\\\\\
                \eta_2 = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                \eta = \max(\eta_1, \eta_2)\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio} \\\\
                \tau_{max,d,y} = \text{Maximum design shear stress in the y-direction} \\\\
                \tau_{max,d,z} = \text{Maximum design shear stress in the z-direction} \\\\ 
                A_{section} = \text{Cross-sectional area}\\\\
                V_{y} = \text{Shear force in the y-direction}\\\\
                V_{z} = \text{Shear force in the z-direction}\\\\
                k_{cr} = \text{Crack factor}\\\\
                f_{v,k} = \text{Characteristic shear strength}\\\\
                f_{v,d,fi} = \text{Design shear strength in fire}\\\\
                \gamma_{m,fi} = \text{Partial factor for timber in fire} \\\\
                \beta_{n} = \text{Notional charring rate}\\\\
                k_{0} = \text{Time adjustment factor}\\\\
                d_{0} = \text{ Zero-strength layer thickness (or initial char layer thickness)}\\\\
                k_{fi} = \text{Coefficient}\\\\
                f_{v,20} = \text{20% fractile of shear strength at normal temperature}\\\\
                t_{fi,req} = \text{Required time of fire resistance}\\\\
                d_{char,n} = \text{Char depth}\\\\
                b = \text{Smaller cross-sectional dimension}\\\\
                h = \text{Larger cross-sectional dimension}\\\\
                K_{mod,fi} = \text{Modification factor for fire}"

            } },
            { FireOptions.Torsion, new LatexFormat()
            {
                PrimaryFormat =
                @"\\\\\\
                \text{Torsion (EC5 - 6.1.8)}\\\\\\\\\\

                \text{Cross-Section Reduction Due to Fire:}\\\\
                t_{fi,req} = {NUM_RATING_VAL} \text{ minutes}\\\\\\\\\\\\

                \text{Reduction Parameters:}\\\\
                \beta_{n} = {NUM_BN_VAL}\\\\
                k_{0} = {NUM_K0_VAL}\\\\
                d_{0} = {NUM_D0_VAL}\\\\
                d_{char,n} = \beta_{n} \cdot t_{fi,req} + k_{0} \cdot 7 \text{  | EC5.2, 4.2.2(1) }\\\\
                d_{char,n} = {NUM_DELTAFIRE_SUB}\\\\
                d_{char,n} = {NUM_DELTAFIRE_VAL}\\\\\\\\\\\\

                \text{Original dimensions:}\\\\
                \text{b = } {NUM_B_VAL}\\\\
                \text{h = } {NUM_H_VAL}\\\\\\\\\\\\

                \text{Effective dimensions:}\\\\
                \text{b = } {NUM_BE_VAL}\\\\
                \text{h = } {NUM_HE_VAL}\\\\\\\\\\\\

                \tau_{tor,d} \leq k_{shape} f_{v,d,fi}\text{   | EC5, equation 6.14}\\\\\\\\\\\\

                \tau_{tor,d} = \frac{M_{t}}{W_{t}}\\\\\\
                \tau_{tor,d} = {NUM_TAU_SUB}\\\\\\
                \tau_{tor,d} = {NUM_TAU_VAL}\\\\\\\\\\\\\\\\

                f_{v,20} = k_{fi} \cdot f_{v,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                f_{v,20} = {NUM_FV20_SUB}\\\\\\
                f_{v,20} = {NUM_FV20_VAL}\\\\\\\\\\\\\\\\

                f_{v,d,fi} = K_{mod,fi} \cdot \frac{f_{v,20}}{\gamma_{m,fi}}\\\\\\
                f_{v,d,fi} = {NUM_FVD_SUB}\\\\\\
                f_{v,d,fi} = {NUM_FVD_VAL}\\\\\\\\\\\\\\\\

                k_{shape} = \min(1 + 0.15 \cdot \frac{h}{b}, 2)\text{   | EC5, equation 6.15}\\\\\\
                k_{shape} = {NUM_KSH_SUB}\\\\\\
                k_{shape} = {NUM_KSH_VAL}\\\\\\\\\\\\\\\\

                \eta = \frac{\tau_{tor,d}}{k_{shape} \cdot f_{v,d,fi}}\\\\\\
                \eta = {NUM_ETA_SUB}\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio}\\\\
                \tau_{tor,d} = \text{Design torsional stress}\\\\
                M_{t} = \text{Applied torsional moment }\\\\
                W_{t} = \text{Torsional section modulus}\\\\
                f_{v,d,fi} = \text{Design shear strength in fire}\\\\
                h = \text{Larger cross-sectional dimension}\\\\
                b = \text{Smaller cross-sectional dimension}\\\\
                \gamma_{m,fi} = \text{Partial factor for timber in fire} \\\\
                \beta_{n} = \text{Notional charring rate}\\\\
                k_{0} = \text{Time adjustment factor}\\\\
                k_{fi} = \text{Coefficient}\\\\
                f_{v,20} = \text{20% fractile of shear strength at normal temperature}\\\\
                t_{fi,req} = \text{Required time of fire resistance}\\\\
                d_{0} = \text{ Zero-strength layer thickness (or initial char layer thickness)}\\\\
                d_{char,n} = \text{Char depth}\\\\
                K_{mod,fi} = \text{Modification factor for fire}"
            }},
            { FireOptions.TensionAndBending, new LatexFormat() { PrimaryFormat =
                @"\\\\\\
                \text{Combined bending and axial tension (EC5 - 6.2.3)}\\\\\\\\\\

                \text{Cross-Section Reduction Due to Fire:}\\\\
                t_{fi,req} = {NUM_RATING_VAL} \text{ minutes}\\\\\\\\\\\\

                \text{Reduction Parameters:}\\\\
                \beta_{n} = {NUM_BN_VAL}\\\\
                k_{0} = {NUM_K0_VAL}\\\\
                d_{0} = {NUM_D0_VAL}\\\\
                d_{char,n} = \beta_{n} \cdot t_{fi,req} + k_{0} \cdot 7 \text{  | EC5.2, 4.2.2(1) }\\\\
                d_{char,n} = {NUM_DELTAFIRE_SUB}\\\\
                d_{char,n} = {NUM_DELTAFIRE_VAL}\\\\\\\\\\\\

                \text{Original dimensions:}\\\\
                \text{b = } {NUM_B_VAL}\\\\
                \text{h = } {NUM_H_VAL}\\\\\\\\\\\\

                \text{Effective dimensions:}\\\\
                \text{b = } {NUM_BE_VAL}\\\\
                \text{h = } {NUM_HE_VAL}\\\\\\\\\\\\

                \sigma_{m,y,d} = \frac{M_{y,d}}{W_{y}}\\\\\\
                \sigma_{m,y,d} ={NUM_SIGMAY_SUB}\\\\\\
                \sigma_{m,y,d} ={NUM_SIGMAY_VAL}\\\\\\\\\\\\\\\\

                \sigma_{m,z,d} = \frac{M_{z,d}}{W_{z}}\\\\\\
                \sigma_{m,z,d} ={NUM_SIGMAZ_SUB}\\\\\\
                \sigma_{m,z,d} ={NUM_SIGMAZ_VAL}\\\\\\\\\\\\\\\\
                
                f_{m,20} = k_{fi} \cdot f_{m,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                f_{m,20} = {NUM_FM20_SUB}\\\\\\
                f_{m,20} = {NUM_FM20_VAL}\\\\\\\\\\\\\\\\
                
                f_{m,d,fi} = f_{m,y,d,fi} = f_{m,z,d,fi}\\\\
                f_{m,d,fi} = K_{mod,fi} \cdot \frac{f_{m,20}}{\gamma_{m,fi}}\\\\\\
                f_{m,d,fi} = {NUM_FMD_SUB}\\\\\\
                f_{m,d,fi} = {NUM_FMD_VAL}\\\\\\\\\\\\\\\\

                \sigma_{t,0,d} = \frac{N_{d}}{A_{net}}\\\\\\
                \sigma_{t,0,d} = {NUM_SIGMAT_SUB}\\\\\\
                \sigma_{t,0,d} = {NUM_SIGMAT_VAL}\\\\\\\\\\\\\\\\

                f_{t,0,20} = k_{fi} \cdot f_{t,0,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                f_{t,0,20} = {NUM_FT20_SUB}\\\\\\
                f_{t,0,20} = {NUM_FT20_VAL}\\\\\\\\\\\\\\\\

                f_{t,0,d,fi} = K_{mod,fi} \cdot \frac{f_{t,0,20}}{\gamma_{m,fi}}\\\\\\
                f_{t,0,d,fi} = {NUM_FTD_SUB}\\\\\\
                f_{t,0,d,fi} = {NUM_FTD_VAL}\\\\\\\\\\\\\\\\

                \eta_1 = \frac{\sigma_{t,0,d}}{f_{t,0,d,fi}} + \frac{\sigma_{m,y,d}}{f_{m,y,d,fi}} + k_{m} \cdot \frac{\sigma_{m,z,d}}{f_{m,z,d,fi}} \text{   | EC5, equation 6.17}\\\\\\
                \eta_1 = {NUM_ETA1_SUB}\\\\\\
                \eta_1 = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\

                \eta_2 = \frac{\sigma_{t,0,d}}{f_{t,0,d,fi}} + k_{m} \cdot \frac{\sigma_{m,y,d}}{f_{m,y,d,fi}} + \frac{\sigma_{m,z,d}}{f_{m,z,d,fi}} \text{   | EC5, equation 6.18}\\\\\\
                \eta_2 = {NUM_ETA2_SUB}\\\\\\
                \eta_2 = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                \eta = \max(\eta_1, \eta_2)\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio} \\\\
                M_{y,d} = \text{Design moment around y-axis} \\\\
                W_{y} = \text{Section modulus around y-axis} \\\\
                M_{z,d} = \text{Design moment around z-axis} \\\\
                W_{z} = \text{Section modulus around z-axis} \\\\
                f_{m,k} = \text{Characteristic bending strength (material)} \\\\
                f_{t,0,k} = \text{Characteristic tensile strength (material)}\\\\
                \sigma_{m,y,d} = \text{Design bending stress in y-direction} \\\\
                \sigma_{m,z,d} = \text{Design bending stress in z-direction} \\\\
                \sigma_{t,0,d} = \text{Design tensile stress}\\\\
                f_{m,y,d,fi} = \text{Design bending strength in fire in y-direction} \\\\
                f_{m,z,d,fi} = \text{Design bending strength in fire in z-direction} \\\\
                f_{t,0,d,fi} = \text{Design tensile strength in fire}\\\\
                K_m = \text{Redistribution factor}\\\\
                N_{d} = \text{Design axial load}\\\\
                A_{net} = \text{Net cross-sectional}\\\\
                \gamma_{m,fi} = \text{Partial factor for timber in fire} \\\\
                \beta_{n} = \text{Notional charring rate}\\\\
                k_{0} = \text{Time adjustment factor}\\\\
                d_{0} = \text{ Zero-strength layer thickness (or initial char layer thickness)}\\\\
                d_{char,n} = \text{Char depth}\\\\
                k_{fi} = \text{Coefficient}\\\\
                f_{m,20} = \text{20% fractile of bending strength at normal temperature}\\\\
                f_{t,0,20} = \text{20% fractile of tensile strength at normal temperature}\\\\
                t_{fi,req} = \text{Required time of fire resistance}\\\\
                b = \text{Smaller cross-sectional dimension}\\\\
                h = \text{Larger cross-sectional dimension}\\\\
                K_{mod,fi} = \text{Modification factor for fire}"

            } },
            { FireOptions.CompressionAndBending, new LatexFormat() { PrimaryFormat =
                @"\\\\\\
                \text{Combined bending and axial compression (EC5 - 6.2.4)}\\\\\\\\\\

                \text{Cross-Section Reduction Due to Fire:}\\\\
                t_{fi,req} = {NUM_RATING_VAL} \text{ minutes}\\\\\\\\\\\\

                \text{Reduction Parameters:}\\\\
                \beta_{n} = {NUM_BN_VAL}\\\\
                k_{0} = {NUM_K0_VAL}\\\\
                d_{0} = {NUM_D0_VAL}\\\\
                d_{char,n} = \beta_{n} \cdot t_{fi,req} + k_{0} \cdot 7 \text{  | EC5.2, 4.2.2(1) }\\\\
                d_{char,n} = {NUM_DELTAFIRE_SUB}\\\\
                d_{char,n} = {NUM_DELTAFIRE_VAL}\\\\\\\\\\\\

                \text{Original dimensions:}\\\\
                \text{b = } {NUM_B_VAL}\\\\
                \text{h = } {NUM_H_VAL}\\\\\\\\\\\\

                \text{Effective dimensions:}\\\\
                \text{b = } {NUM_BE_VAL}\\\\
                \text{h = } {NUM_HE_VAL}\\\\\\\\\\\\

                \sigma_{m,y,d} = \frac{M_{y,d}}{W_{y}}\\\\\\
                \sigma_{m,y,d} ={NUM_SIGMAY_SUB}\\\\\\
                \sigma_{m,y,d} ={NUM_SIGMAY_VAL}\\\\\\\\\\\\\\\\

                \sigma_{m,z,d} = \frac{M_{z,d}}{W_{z}}\\\\\\
                \sigma_{m,z,d} ={NUM_SIGMAZ_SUB}\\\\\\
                \sigma_{m,z,d} ={NUM_SIGMAZ_VAL}\\\\\\\\\\\\\\\\
                
                f_{m,20} = k_{fi} \cdot f_{m,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                f_{m,20} = {NUM_FM20_SUB}\\\\\\
                f_{m,20} = {NUM_FM20_VAL}\\\\\\\\\\\\\\\\
                
                f_{m,d,fi} = f_{m,y,d,fi} = f_{m,z,d,fi}\\\\
                f_{m,d,fi} = K_{mod,fi} \cdot \frac{f_{m,20}}{\gamma_{m,fi}}\\\\\\
                f_{m,d,fi} = {NUM_FMD_SUB}\\\\\\
                f_{m,d,fi} = {NUM_FMD_VAL}\\\\\\\\\\\\\\\\

                \sigma_{c,0,d} = \frac{N_{d}}{A_{section}}\\\\\\
                \sigma_{c,0,d} = {NUM_SIGMAC_SUB}\\\\\\
                \sigma_{c,0,d} = {NUM_SIGMAC_VAL}\\\\\\\\\\\\\\\\

                f_{c,0,20} = k_{fi} \cdot f_{c,0,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                f_{c,0,20} = {NUM_FC20_SUB}\\\\\\
                f_{c,0,20} = {NUM_FC20_VAL}\\\\\\\\\\\\\\\\

                f_{c,0,d,fi} = K_{mod,fi} \cdot \frac{f_{c,0,20}}{\gamma_{m,fi}}\\\\\\
                f_{c,0,d,fi} = {NUM_FCD_SUB}\\\\\\
                f_{c,0,d,fi} = {NUM_FCD_VAL}\\\\\\\\\\\\\\\\

                \eta_1 = \left( \frac{\sigma_{c,0,d}}{f_{c,0,d,fi}} \right)^2 + \frac{\sigma_{m,y,d}}{f_{m,y,d,fi}} + k_{m} \cdot \frac{\sigma_{m,z,d}}{f_{m,z,d,fi}} \text{   | EC5, equation 6.19}\\\\\\
                \eta_1 = {NUM_ETA1_SUB}\\\\\\
                \eta_1 = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\

                \eta_2 = \left( \frac{\sigma_{c,0,d}}{f_{c,0,d,fi}} \right)^2 + k_{m} \cdot \frac{\sigma_{m,y,d}}{f_{m,y,d,fi}} + \frac{\sigma_{m,z,d}}{f_{m,z,d,fi}} \text{   | EC5, equation 6.20}\\\\\\
                \eta_2 = {NUM_ETA2_SUB}\\\\\\
                \eta_2 = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                \eta = \max(\eta_1, \eta_2)\\\\\\
                \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                \eta = \text{Design ratio} \\\\
                M_{y,d} = \text{Design moment around y-axis} \\\\
                W_{y} = \text{Section modulus around y-axis} \\\\
                M_{z,d} = \text{Design moment around z-axis} \\\\
                W_{z} = \text{Section modulus around z-axis} \\\\
                f_{m,k} = \text{Characteristic bending strength (material)} \\\\
                f_{c,0,k} = \text{Characteristic compressive strength (material)}\\\\
                \sigma_{m,y,d} = \text{Design bending stress in y-direction} \\\\
                \sigma_{m,z,d} = \text{Design bending stress in z-direction} \\\\
                \sigma_{c,0,d} = \text{Design compressive stress}\\\\
                f_{m,y,d,fi} = \text{Design bending strength in fire in y-direction} \\\\
                f_{m,z,d,fi} = \text{Design bending strength in fire in z-direction} \\\\
                f_{c,0,d,fi} = \text{Design compressive strength in fire}\\\\
                K_m = \text{Redistribution factor}\\\\
                N_{d} = \text{Design axial load}\\\\
                A_{section} = \text{Cross-sectional}\\\\
                \gamma_{m,fi} = \text{Partial factor for timber in fire} \\\\
                \beta_{n} = \text{Notional charring rate}\\\\
                k_{fi} = \text{Coefficient}\\\\
                f_{m,20} = \text{20% fractile of bending strength at normal temperature}\\\\
                f_{c,0,20} = \text{20% fractile of compressive strength at normal temperature}\\\\
                t_{fi,req} = \text{Required time of fire resistance}\\\\
                k_{0} = \text{Time adjustment factor}\\\\
                d_{0} = \text{ Zero-strength layer thickness (or initial char layer thickness)}\\\\
                d_{char,n} = \text{Char depth}\\\\
                b = \text{Smaller cross-sectional dimension}\\\\
                h = \text{Larger cross-sectional dimension}\\\\
                K_{mod,fi} = \text{Modification factor for fire}"
            } },
            { FireOptions.CompressionAndBending_634bot, new LatexFormat() { PrimaryFormat =
                   @"\\\\\\
                                  \text{Compression or combined compression and bending (EC5 - 6.3.2)}\\
                                  \text{Buckling about both axes considered}\\\\\\\\\\

                                  \text{Cross-Section Reduction Due to Fire:}\\\\
                                   t_{fi,req} = {NUM_RATING_VAL} \text{ minutes}\\\\\\\\\\\\

                                  \text{Reduction Parameters:}\\\\
                                  \beta_{n} = {NUM_BN_VAL}\\\\
                                  k_{0} = {NUM_K0_VAL}\\\\
                                  d_{0} = {NUM_D0_VAL}\\\\
                                  d_{char,n} = \beta_{n} \cdot  t_{fi,req} + k_{0} \cdot 7 \text{  | EC5.2, 4.2.2(1) }\\\\
                                  d_{char,n} = {NUM_DELTAFIRE_SUB}\\\\
                                  d_{char,n} = {NUM_DELTAFIRE_VAL}\\\\\\\\\\\\

                                  \text{Original dimensions:}\\\\
                                  \text{b = } {NUM_B_VAL}\\\\
                                  \text{h = } {NUM_H_VAL}\\\\\\\\\\\\

                                  \text{Effective dimensions:}\\\\
                                  \text{b = } {NUM_BE_VAL}\\\\
                                  \text{h = } {NUM_HE_VAL}\\\\\\\\\\\\


                                  \sigma_{m,y,d} = \frac{M_{y,d}}{W_{y}}\\\\\\
                                  \sigma_{m,y,d} ={NUM_SIGMAY_SUB}\\\\\\
                                  \sigma_{m,y,d} ={NUM_SIGMAY_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,z,d} = \frac{M_{z,d}}{W_{z}}\\\\\\
                                  \sigma_{m,z,d} ={NUM_SIGMAZ_SUB}\\\\\\
                                  \sigma_{m,z,d} ={NUM_SIGMAZ_VAL}\\\\\\\\\\\\\\\\
                
                                  f_{m,20} = k_{fi} \cdot f_{m,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                                  f_{m,20} = {NUM_FM20_SUB}\\\\\\
                                  f_{m,20} = {NUM_FM20_VAL}\\\\\\\\\\\\\\\\
                
                                  f_{m,d,fi} = f_{m,y,d,fi} = f_{m,z,d,fi}\\\\
                                  f_{m,d,fi} = K_{mod,fi} \cdot \frac{f_{m,20}}{\gamma_{m,fi}}\\\\\\
                                  f_{m,d,fi} = {NUM_FMD_SUB}\\\\\\
                                  f_{m,d,fi} = {NUM_FMD_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{c,0,d} = \frac{N_{d}}{A_{section}}\\\\\\
                                  \sigma_{c,0,d} = {NUM_SIGMAC_SUB}\\\\\\
                                  \sigma_{c,0,d} = {NUM_SIGMAC_VAL}\\\\\\\\\\\\\\\\

                                  f_{c,0,20} = k_{fi} \cdot f_{c,0,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                                  f_{c,0,20} = {NUM_FC20_SUB}\\\\\\
                                  f_{c,0,20} = {NUM_FC20_VAL}\\\\\\\\\\\\\\\\

                                  f_{c,0,d,fi} = K_{mod,fi} \cdot \frac{f_{c,0,20}}{\gamma_{m,fi}}\\\\\\
                                  f_{c,0,d,fi} = {NUM_FCD_SUB}\\\\\\
                                  f_{c,0,d,fi} = {NUM_FCD_VAL}\\\\\\\\\\\\\\\\


                                  \lambda_{rel,y} = \frac{\lambda_{y}}{\pi} \sqrt{\frac{f_{c,0,20}}{E_{0,05}}} \text{     | EC5, equation 6.21}\\\\\\
                                  \lambda_{rel,y} = {NUM_LAMBDAY_SUB}\\\\\\
                                  \lambda_{rel,y} = {NUM_LAMBDAY_VAL}\\\\\\\\\\\\\\\\

                                  \lambda_{rel,z} = \frac{\lambda_{z}}{\pi} \sqrt{\frac{f_{c,0,20}}{E_{0,05}}} \text{     | EC5, equation 6.22}\\\\\\
                                  \lambda_{rel,z} = {NUM_LAMBDAZ_SUB}\\\\\\
                                  \lambda_{rel,z} = {NUM_LAMBDAZ_VAL}\\\\\\\\\\\\\\\\

                                  k_{y} = 0.5 \left(1 + \beta_{c} \left(\lambda_{rel,y} - 0.3\right) + \lambda_{rel,y}^2\right) \text{     | EC5, equation 6.27}\\\\\\
                                  k_{y} = {NUM_KY_SUB}\\\\\\
                                  k_{y} = {NUM_KY_VAL}\\\\\\\\\\\\\\\\

                                  k_{z} = 0.5 \left(1 + \beta_{c} \left(\lambda_{rel,z} - 0.3\right) + \lambda_{rel,z}^2\right) \text{     | EC5, equation 6.28}\\\\\\
                                  k_{z} = {NUM_KZ_SUB}\\\\\\
                                  k_{z} = {NUM_KZ_VAL}\\\\\\\\\\\\\\\\

                                  k_{c,y} = \frac{1}{k_{y} + \sqrt{k_{y}^2 - \lambda_{rel,y}^2}} \text{     | EC5, equation 6.25}\\\\\\
                                  k_{c,y} = {NUM_KCY_SUB}\\\\\\
                                  k_{c,y} = {NUM_KCY_VAL}\\\\\\\\\\\\\\\\

                                  k_{c,z} = \frac{1}{k_{z} + \sqrt{k_{z}^2 - \lambda_{rel,z}^2}} \text{     | EC5, equation 6.26}\\\\\\
                                  k_{c,z} = {NUM_KCZ_SUB}\\\\\\
                                  k_{c,z} = {NUM_KCZ_VAL}\\\\\\\\\\\\\\\\

                                  \eta_1 = \frac{\sigma_{c,0,d}}{k_{c,y} f_{c,0,d,fi}} + \frac{\sigma_{m,y,d}}{f_{m,y,d,fi}} + k_{m} \frac{\sigma_{m,z,d}}{f_{m,z,d,fi}} \text{     | EC5, equation 6.23}\\\\\\
                                  \eta_1 = {NUM_ETA1_SUB}\\\\\\
                                  \eta_1 = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\

                                  \eta_2 = \frac{\sigma_{c,0,d}}{k_{c,z} f_{c,0,d,fi}} + k_{m} \frac{\sigma_{m,y,d}}{f_{m,y,d,fi}} + \frac{\sigma_{m,z,d}}{f_{m,z,d,fi}} \text{     | EC5, equation 6.24}\\\\\\
                                  \eta_2 = {NUM_ETA2_SUB}\\\\\\
                                  \eta_2 = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                                  \eta = \max(\eta_1, \eta_2)\\\\\\
                                  \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                                  \eta = \text{Design ratio} \\\\
                                  M_{y,d} = \text{Design moment around y-axis} \\\\
                                  W_{y} = \text{Section modulus around y-axis} \\\\
                                  M_{z,d} = \text{Design moment around z-axis} \\\\
                                  W_{z} = \text{Section modulus around z-axis} \\\\
                                  f_{m,k} = \text{Characteristic bending strength (material)} \\\\
                                  f_{c,0,k} = \text{Characteristic compressive strength (material)}\\\\
                                  \sigma_{m,y,d} = \text{Design bending stress in y-direction} \\\\
                                  \sigma_{m,z,d} = \text{Design bending stress in z-direction} \\\\
                                  \sigma_{c,0,d} = \text{Design compressive stress}\\\\
                                  f_{m,y,d,fi} = \text{Design bending strength in fire in y-direction} \\\\
                                  f_{m,z,d,fi} = \text{Design bending strength in fire in z-direction} \\\\
                                  f_{c,0,d,fi} = \text{Design compressive strength in fire}\\\\
                                  \lambda_{rel,y} = \text{Relative slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{y} = \text{Slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{rel,z} = \text{Relative slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{z} = \text{Slenderness ratio corresponding to bending about the y-axis}\\\\
                                  E_{0,05} = \text{Fifth percentile(characteristic value) of modulus of elasticity}\\\\
                                  k_{y} \text{ or } k_{z} = \text{Instability factor}\\\\
                                  k_{c,y} \text{ or } k_{c,z} = \text{Instability factor}\\\\
                                  \beta_{c} = \text{Straightness factor}\\\\
                                  K_m = \text{Redistribution factor}\\\\
                                  N_{d} = \text{Design axial load}\\\\
                                  A_{section} = \text{Cross-sectional}\\\\
                                  f_{m,20} = \text{20% fractile of bending strength at normal temperature}\\\\
                                  f_{c,0,20} = \text{20% fractile of compressive strength at normal temperature}\\\\
                                  k_{fi} = \text{Coefficient}\\\\
                                  t_{fi,req} = \text{Required time of fire resistance}\\\\
                                  \gamma_{m,fi} = \text{Partial factor for timber in fire} \\\\
                                  \beta_{n} = \text{Notional charring rate}\\\\
                                  k_{0} = \text{Time adjustment factor}\\\\
                                  d_{0} = \text{ Zero-strength layer thickness (or initial char layer thickness)}\\\\
                                  d_{char,n} = \text{Char depth}\\\\
                                  b = \text{Smaller cross-sectional dimension}\\\\
                                  h = \text{Larger cross-sectional dimension}\\\\
                                  K_{mod,fi} = \text{Modification factor for fire}",
                    SecondaryFormat =
        @"\\\\\\
                                  \text{Compression or combined Compression and Bending - buckling about both axes considered (EC5 - 6.3.2)}\\\\\\\\\\

                                  \text{Cross-Section Reduction Due to Fire:}\\\\
                                  t_{fi,req} = {NUM_RATING_VAL} \text{ minutes}\\\\\\\\\\\\

                                  \text{Reduction Parameters:}\\\\
                                  \beta_{n} = {NUM_BN_VAL}\\\\
                                  k_{0} = {NUM_K0_VAL}\\\\
                                  d_{0} = {NUM_D0_VAL}\\\\
                                  d_{char,n} = \beta_{n} \cdot t_{fi,req} + k_{0} \cdot 7 \text{  | EC5.2, 4.2.2(1) }\\\\
                                  d_{char,n} = {NUM_DELTAFIRE_SUB}\\\\
                                  d_{char,n} = {NUM_DELTAFIRE_VAL}\\\\\\\\\\\\

                                  \text{Original dimensions:}\\\\
                                  \text{b = } {NUM_B_VAL}\\\\
                                  \text{h = } {NUM_H_VAL}\\\\\\\\\\\\

                                  \text{Effective dimensions:}\\\\
                                  \text{b = } {NUM_BE_VAL}\\\\
                                  \text{h = } {NUM_HE_VAL}\\\\\\\\\\\\

                                  \sigma_{m,y,d} = \frac{M_{y,d}}{W_{y}}\\\\\\
                                  \sigma_{m,y,d} ={NUM_SIGMAY_SUB}\\\\\\
                                  \sigma_{m,y,d} ={NUM_SIGMAY_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,z,d} = \frac{M_{z,d}}{W_{z}}\\\\\\
                                  \sigma_{m,z,d} ={NUM_SIGMAZ_SUB}\\\\\\
                                  \sigma_{m,z,d} ={NUM_SIGMAZ_VAL}\\\\\\\\\\\\\\\\

                                  f_{m,20} = k_{fi} \cdot f_{m,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                                  f_{m,20} = {NUM_FM20_SUB}\\\\\\
                                  f_{m,20} = {NUM_FM20_VAL}\\\\\\\\\\\\\\\\
                
                                  f_{m,d,fi} = f_{m,y,d,fi} = f_{m,z,d,fi}\\\\
                                  f_{m,d,fi} = K_{mod,fi} \cdot \frac{f_{m,20}}{\gamma_{m,fi}}\\\\\\
                                  f_{m,d,fi} = {NUM_FMD_SUB}\\\\\\
                                  f_{m,d,fi} = {NUM_FMD_VAL}\\\\\\\\\\\\\\\\
               

                                  \sigma_{c,0,d} = \frac{N_{d}}{A_{section}}\\\\\\
                                  \sigma_{c,0,d} = {NUM_SIGMAC_SUB}\\\\\\
                                  \sigma_{c,0,d} = {NUM_SIGMAC_VAL}\\\\\\\\\\\\\\\\

                                  f_{c,0,20} = k_{fi} \cdot f_{c,0,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                                  f_{c,0,20} = {NUM_FC20_SUB}\\\\\\
                                  f_{c,0,20} = {NUM_FC20_VAL}\\\\\\\\\\\\\\\\

                                  f_{c,0,d,fi} = K_{mod,fi} \cdot \frac{f_{c,0,20}}{\gamma_{m,fi}}\\\\\\
                                  f_{c,0,d,fi} = {NUM_FCD_SUB}\\\\\\
                                  f_{c,0,d,fi} = {NUM_FCD_VAL}\\\\\\\\\\\\\\\\

                                  \eta_1 = \left( \frac{\sigma_{c,0,d}}{f_{c,0,d,fi}} \right)^2 + \frac{\sigma_{m,y,d}}{f_{m,y,d,fi}} + k_{m} \cdot \frac{\sigma_{m,z,d}}{f_{m,z,d,fi}} \text{   | EC5, equation 6.19}\\\\\\
                                  \eta_1 = {NUM_ETA1_SUB}\\\\\\
                                  \eta_1 = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\

                                  \eta_2 = \left( \frac{\sigma_{c,0,d}}{f_{c,0,d,fi}} \right)^2 + k_{m} \cdot \frac{\sigma_{m,y,d}}{f_{m,y,d,fi}} + \frac{\sigma_{m,z,d}}{f_{m,z,d,fi}} \text{   | EC5, equation 6.20}\\\\\\
                                  \eta_2 = {NUM_ETA2_SUB}\\\\\\
                                  \eta_2 = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                                  \eta = \max(\eta_1, \eta_2)\\\\\\
                                  \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                                  \eta = \text{Design ratio} \\\\
                                  M_{y,d} = \text{Design moment around y-axis} \\\\
                                  W_{y} = \text{Section modulus around y-axis} \\\\
                                  M_{z,d} = \text{Design moment around z-axis} \\\\
                                  W_{z} = \text{Section modulus around z-axis} \\\\
                                  f_{m,k} = \text{Characteristic bending strength (material)} \\\\
                                  f_{c,0,k} = \text{Characteristic compressive strength (material)}\\\\
                                  \sigma_{m,y,d} = \text{Design bending stress in y-direction} \\\\
                                  \sigma_{m,z,d} = \text{Design bending stress in z-direction} \\\\
                                  \sigma_{c,0,d} = \text{Design compressive stress}\\\\
                                  f_{m,y,d,fi} = \text{Design bending strength in fire in y-direction} \\\\
                                  f_{m,z,d,fi} = \text{Design bending strength in fire in z-direction} \\\\
                                  t_{fi,req} = \text{Required time of fire resistance}\\\\
                                  f_{c,0,d,fi} = \text{Design compressive strength in fire}\\\\
                                  K_m = \text{Redistribution factor}\\\\
                                  N_{d} = \text{Design axial load}\\\\
                                  A_{section} = \text{Cross-sectional}\\\\
                                  \gamma_{m,fi} = \text{Partial factor for timber in fire} \\\\
                                  \beta_{n} = \text{Notional charring rate}\\\\
                                  k_{0} = \text{Time adjustment factor}\\\\
                                  d_{0} = \text{ Zero-strength layer thickness (or initial char layer thickness)}\\\\
                                  d_{char,n} = \text{Char depth}\\\\
                                  k_{fi} = \text{Coefficient}\\\\
                                  f_{m,20} = \text{20% fractile of bending strength at normal temperature}\\\\
                                  f_{c,0,20} = \text{20% fractile of compressive strength at normal temperature}\\\\
                                  b = \text{Smaller cross-sectional dimension}\\\\
                                  h = \text{Larger cross-sectional dimension}\\\\
                                  K_{mod,fi} = \text{Modification factor for fire}"
            }},
            { FireOptions.CompressionAndBending_634top, new LatexFormat()
            {
                PrimaryFormat =
                    @"\\\\\\
                                  \text{Bending or combined Bending and Compression (EC5 - 6.3.3)}\\
                                  \text{Lateral torsional buckling considered}\\\\\\\\\\

                                  \text{Cross-Section Reduction Due to Fire:}\\\\
                                  t_{fi,req} = {NUM_RATING_VAL} \text{ minutes}\\\\\\\\\\\\

                                  \text{Reduction Parameters:}\\\\
                                  \beta_{n} = {NUM_BN_VAL}\\\\
                                  k_{0} = {NUM_K0_VAL}\\\\
                                  d_{0} = {NUM_D0_VAL}\\\\
                                  d_{char,n} = \beta_{n} \cdot t_{fi,req} + k_{0} \cdot 7 \text{  | EC5.2, 4.2.2(1) }\\\\
                                  d_{char,n} = {NUM_DELTAFIRE_SUB}\\\\
                                  d_{char,n} = {NUM_DELTAFIRE_VAL}\\\\\\\\\\\\

                                  \text{Original dimensions:}\\\\
                                  \text{b = } {NUM_B_VAL}\\\\
                                  \text{h = } {NUM_H_VAL}\\\\\\\\\\\\

                                  \text{Effective dimensions:}\\\\
                                  \text{b = } {NUM_BE_VAL}\\\\
                                  \text{h = } {NUM_HE_VAL}\\\\\\\\\\\\


                                  \sigma_{m,y,d} = \frac{M_{y,d}}{W_{y}}\\\\\\
                                  \sigma_{m,y,d} ={NUM_SIGMAY_SUB}\\\\\\
                                  \sigma_{m,y,d} ={NUM_SIGMAY_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,z,d} = \frac{M_{z,d}}{W_{z}}\\\\\\
                                  \sigma_{m,z,d} ={NUM_SIGMAZ_SUB}\\\\\\
                                  \sigma_{m,z,d} ={NUM_SIGMAZ_VAL}\\\\\\\\\\\\\\\\

                                  f_{m,20} = k_{fi} \cdot f_{m,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                                  f_{m,20} = {NUM_FM20_SUB}\\\\\\
                                  f_{m,20} = {NUM_FM20_VAL}\\\\\\\\\\\\\\\\
                
                                  f_{m,d,fi} = f_{m,y,d,fi} = f_{m,z,d,fi}\\\\
                                  f_{m,d,fi} = K_{mod,fi} \cdot \frac{f_{m,20}}{\gamma_{m,fi}}\\\\\\
                                  f_{m,d,fi} = {NUM_FMD_SUB}\\\\\\
                                  f_{m,d,fi} = {NUM_FMD_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{c,0,d} = \frac{N_{d}}{A_{section}}\\\\\\
                                  \sigma_{c,0,d} = {NUM_SIGMAC_SUB}\\\\\\
                                  \sigma_{c,0,d} = {NUM_SIGMAC_VAL}\\\\\\\\\\\\\\\\

                                  f_{c,0,20} = k_{fi} \cdot f_{c,0,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                                  f_{c,0,20} = {NUM_FC20_SUB}\\\\\\
                                  f_{c,0,20} = {NUM_FC20_VAL}\\\\\\\\\\\\\\\\

                                  f_{c,0,d,fi} = \frac{K_{mod,fi} \cdot f_{c,0,20}}{\gamma_{m,fi}}\\\\\\
                                  f_{c,0,d,fi} = {NUM_CTD_SUB}\\\\\\
                                  f_{c,0,d,fi} = {NUM_CTD_VAL}\\\\\\\\\\\\\\\\

                                  \lambda_{rel,y} = \frac{\lambda_{y}}{\pi} \sqrt{\frac{f_{c,0,20}}{E_{0,05}}} \text{     | EC5, equation 6.21}\\\\\\
                                  \lambda_{rel,y} = {NUM_LAMBDAY_SUB}\\\\\\
                                  \lambda_{rel,y} = {NUM_LAMBDAY_VAL}\\\\\\\\\\\\\\\\

                                  \lambda_{rel,z} = \frac{\lambda_{z}}{\pi} \sqrt{\frac{f_{c,0,20}}{E_{0,05}}} \text{     | EC5, equation 6.22}\\\\\\
                                  \lambda_{rel,z} = {NUM_LAMBDAZ_SUB}\\\\\\
                                  \lambda_{rel,z} = {NUM_LAMBDAZ_VAL}\\\\\\\\\\\\\\\\

                                  k_{y} = 0.5 \left(1 + \beta_{c} \left(\lambda_{rel,y} - 0.3\right) + \lambda_{rel,y}^2\right) \text{     | EC5, equation 6.27}\\\\\\
                                  k_{y} = {NUM_KY_SUB}\\\\\\
                                  k_{y} = {NUM_KY_VAL}\\\\\\\\\\\\\\\\

                                  k_{z} = 0.5 \left(1 + \beta_{c} \left(\lambda_{rel,z} - 0.3\right) + \lambda_{rel,z}^2\right) \text{     | EC5, equation 6.28}\\\\\\
                                  k_{z} = {NUM_KZ_SUB}\\\\\\
                                  k_{z} = {NUM_KZ_VAL}\\\\\\\\\\\\\\\\

                                  k_{c,y} = \frac{1}{k_{y} + \sqrt{k_{y}^2 - \lambda_{rel,y}^2}} \text{     | EC5, equation 6.25}\\\\\\
                                  k_{c,y} = {NUM_KCY_SUB}\\\\\\
                                  k_{c,y} = {NUM_KCY_VAL}\\\\\\\\\\\\\\\\

                                  k_{c,z} = \frac{1}{k_{z} + \sqrt{k_{z}^2 - \lambda_{rel,z}^2}} \text{     | EC5, equation 6.26}\\\\\\
                                  k_{c,z} = {NUM_KCZ_SUB}\\\\\\
                                  k_{c,z} = {NUM_KCZ_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,crit,y} = \frac{\pi \cdot \sqrt{E_{0,05} \cdot I_{y} \cdot G_{05} \cdot I_{t}}}{L_{ef} \cdot W_{z}} \text{     | EC5, equation 6.31}\\\\\\
                                  \sigma_{m,crit,y} = {NUM_SCRITY_SUB}\\\\\\
                                  \sigma_{m,crit,y} = {NUM_SCRITY_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,crit,z} = \frac{\pi \cdot \sqrt{E_{0,05} \cdot I_{z} \cdot G_{05} \cdot I_{t}}}{L_{ef} \cdot W_{y}} \text{     | EC5, equation 6.31}\\\\\\
                                  \sigma_{m,crit,z} = {NUM_SCRITZ_SUB}\\\\\\
                                  \sigma_{m,crit,z} = {NUM_SCRITZ_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,crit} = \min(\sigma_{m,crit,y}, \sigma_{m,crit,z})\\\\
                                  \sigma_{m,crit} = {NUM_SCRIT_VAL}\\\\\\\\\\\\\\\\

                                  \lambda_{rel,m} = \sqrt{\frac{f_{m,20}}{\sigma_{m,crit}}} \text{     | EC5, equation 6.30}\\\\\\
                                  \lambda_{rel,m} = {NUM_LAMREL_SUB}\\\\\\
                                  \lambda_{rel,m} = {NUM_LAMREL_VAL}\\\\\\

                                  {KCRIT_CONDITION} \text{     | EC5, equation 6.34}\\\\\\
                                  k_{crit} = {KCRIT_VALUE}\\\\\\\\\\\\\\\\

                                  \eta_{1} =  \left( \frac{\sigma_{m,y,d}}{k_{crit} \cdot f_{m,d,fi}} \right)^2 + \frac{\sigma_{c,0,d}}{k_{c,z} \cdot f_{c,0,d,fi}} \text{     | EC5, equation 6.35}\\\\\\
                                  \eta_{1} = {NUM_ETA1_SUB}\\\\\\
                                  \eta_{1} = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\

                                  \eta_{2} = \left( \frac{\sigma_{m,z,d}}{k_{crit} \cdot f_{m,d,fi}} \right)^2 + \frac{\sigma_{c,0,d}}{k_{c,y} \cdot f_{c,0,d,fi}} \text{     | EC5, equation 6.35}\\\\\\
                                  \eta_{2} = {NUM_ETA2_SUB}\\\\\\
                                  \eta_{2} = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                                  \eta = \max(\eta_{1}, \eta_{2})\\\\\\
                                  \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                                  \eta = \text{Design ratio} \\\\
                                  M_{y,d} = \text{Design moment around y-axis} \\\\
                                  W_{y} = \text{Section modulus around y-axis} \\\\
                                  M_{z,d} = \text{Design moment around z-axis} \\\\
                                  W_{z} = \text{Section modulus around z-axis} \\\\
                                  f_{m,k} = \text{Characteristic bending strength (material)} \\\\
                                  f_{c,0,k} = \text{Characteristic compressive strength (material)}\\\\
                                  \sigma_{m,y,d} = \text{Design bending stress in y-direction} \\\\
                                  \sigma_{m,z,d} = \text{Design bending stress in z-direction} \\\\
                                  \sigma_{c,0,d} = \text{Design compressive stress}\\\\
                                  f_{m,y,d,fi} = \text{Design bending strength in fire in y-direction} \\\\
                                  f_{m,z,d,fi} = \text{Design bending strength in fire in z-direction} \\\\
                                  f_{c,0,d,fi} = \text{Design compressive strength in fire}\\\\
                                  \lambda_{rel,y} = \text{Relative slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{y} = \text{Slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{rel,z} = \text{Relative slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{z} = \text{Slenderness ratio corresponding to bending about the y-axis}\\\\
                                  \lambda_{rel,m} = \text{Relative slenderness ratio}\\\\
                                  E_{0,05} = \text{Fifth percentile(characteristic value) of modulus of elasticity}\\\\
                                  G_{05} = \text{Shear modulus}\\\\
                                  I_{t} = \text{Torsional constant}\\\\
                                  I_{z} = \text{Moment of inertia}\\\\
                                  L_{ef} = \text{Equivalent member length}\\\\
                                  k_{y} \text{ or } k_{z} = \text{Instability factor}\\\\
                                  k_{c,y} \text{ or } k_{c,z} = \text{Instability factor}\\\\
                                  \beta_{c} = \text{Straightness factor}\\\\
                                  K_m = \text{Redistribution factor}\\\\
                                  k_{crit} = \text{Lateral buckling coefficient}\\\\
                                  N_{d} = \text{Design axial load}\\\\
                                  A_{section} = \text{Cross-sectional}\\\\
                                  \gamma_{m,fi} = \text{Partial factor for timber in fire} \\\\
                                  \beta_{n} = \text{Notional charring rate}\\\\
                                  k_{0} = \text{Time adjustment factor}\\\\
                                  t_{fi,req} = \text{Required time of fire resistance}\\\\
                                  f_{m,20} = \text{20% fractile of bending strength at normal temperature}\\\\
                                  f_{c,0,20} = \text{20% fractile of compressive strength at normal temperature}\\\\
                                  k_{fi} = \text{Coefficient}\\\\
                                  d_{0} = \text{ Zero-strength layer thickness (or initial char layer thickness)}\\\\
                                  d_{char,n} = \text{Char depth}\\\\
                                  b = \text{Smaller cross-sectional dimension}\\\\
                                  h = \text{Larger cross-sectional dimension}\\\\
                                  K_{mod,fi} = \text{Modification factor for fire}",
                SecondaryFormat =
                    @"\\\\\\
                                  \text{Bending or combined Bending and Compression (EC5 - 6.3.3)}\\
                                  \text{Lateral torsional buckling considered}\\\\\\
                                  \text{Flexural member without compression forces}\\\\\\\\\\

                                  \text{Cross-Section Reduction Due to Fire:}\\\\
                                  t_{fi,req} = {NUM_RATING_VAL} \text{ minutes}\\\\\\\\\\\\

                                  \text{Reduction Parameters:}\\\\
                                  \beta_{n} = {NUM_BN_VAL}\\\\
                                  k_{0} = {NUM_K0_VAL}\\\\
                                  d_{0} = {NUM_D0_VAL}\\\\
                                  d_{char,n} = \beta_{n} \cdot t_{fi,req} + k_{0} \cdot 7 \text{  | EC5.2, 4.2.2(1) }\\\\
                                  d_{char,n} = {NUM_DELTAFIRE_SUB}\\\\
                                  d_{char,n} = {NUM_DELTAFIRE_VAL}\\\\\\\\\\\\

                                  \text{Original dimensions:}\\\\
                                  \text{b = } {NUM_B_VAL}\\\\
                                  \text{h = } {NUM_H_VAL}\\\\\\\\\\\\

                                  \text{Effective dimensions:}\\\\
                                  \text{b = } {NUM_BE_VAL}\\\\
                                  \text{h = } {NUM_HE_VAL}\\\\\\\\\\\\

                                  \sigma_{m,y,d} = \frac{M_{y,d}}{W_{y}}\\\\\\
                                  \sigma_{m,y,d} ={NUM_SIGMAY_SUB}\\\\\\
                                  \sigma_{m,y,d} ={NUM_SIGMAY_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,z,d} = \frac{M_{z,d}}{W_{z}}\\\\\\
                                  \sigma_{m,z,d} ={NUM_SIGMAZ_SUB}\\\\\\
                                  \sigma_{m,z,d} ={NUM_SIGMAZ_VAL}\\\\\\\\\\\\\\\\
                
                                  f_{m,20} = k_{fi} \cdot f_{m,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                                  f_{m,20} = {NUM_FM20_SUB}\\\\\\
                                  f_{m,20} = {NUM_FM20_VAL}\\\\\\\\\\\\\\\\
     
                                  f_{m,d,fi} = f_{m,y,d,fi} = f_{m,z,d,fi}\\\\
                                  f_{m,d,fi} = K_{mod,fi} \cdot \frac{f_{m,20}}{\gamma_{m,fi}}\\\\\\
                                  f_{m,d,fi} = {NUM_FMD_SUB}\\\\\\
                                  f_{m,d,fi} = {NUM_FMD_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{c,0,d} = \frac{N_{d}}{A_{section}}\\\\\\
                                  \sigma_{c,0,d} = {NUM_SIGMAC_SUB}\\\\\\
                                  \sigma_{c,0,d} = {NUM_SIGMAC_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,crit,y} = \frac{\pi \cdot \sqrt{E_{0,05} \cdot I_{y} \cdot G_{05} \cdot I_{t}}}{L_{ef} \cdot W_{z}} \text{     | EC5, equation 6.31}\\\\\\
                                  \sigma_{m,crit,y} = {NUM_SCRITY_SUB}\\\\\\
                                  \sigma_{m,crit,y} = {NUM_SCRITY_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,crit,z} = \frac{\pi \cdot \sqrt{E_{0,05} \cdot I_{z} \cdot G_{05} \cdot I_{t}}}{L_{ef} \cdot W_{y}} \text{     | EC5, equation 6.31}\\\\\\
                                  \sigma_{m,crit,z} = {NUM_SCRITZ_SUB}\\\\\\
                                  \sigma_{m,crit,z} = {NUM_SCRITZ_VAL}\\\\\\\\\\\\\\\\

                                  \sigma_{m,crit} = \min(\sigma_{m,crit,y}, \sigma_{m,crit,z})\\\\
                                  \sigma_{m,crit} = {NUM_SCRIT_VAL}\\\\\\\\\\\\\\\\

                                  \lambda_{rel,m} = \sqrt{\frac{f_{m,20}}{\sigma_{m,crit}}} \text{     | EC5, equation 6.30}\\\\\\
                                  \lambda_{rel,m} = {NUM_LAMREL_SUB}\\\\\\
                                  \lambda_{rel,m} = {NUM_LAMREL_VAL}\\\\\\

                                  {KCRIT_CONDITION} \text{     | EC5, equation 6.34}\\\\\\
                                  k_{crit} = {KCRIT_VALUE}\\\\\\\\\\\\\\\\

                                  \eta_{1} = \frac{\sigma_{m,y,d}}{k_{crit} \cdot f_{m,d,fi}} \text{     | EC5, equation 6.33}\\\\\\
                                  \eta_{1} = {NUM_ETA1_SUB}\\\\\\
                                  \eta_{1} = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\

                                  \eta_{2} = \frac{\sigma_{m,z,d}}{k_{crit} \cdot f_{m,d,fi}} \text{     | EC5, equation 6.33}\\\\\\
                                  \eta_{2} = {NUM_ETA2_SUB}\\\\\\
                                  \eta_{2} = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                                  \eta = \max(\eta_{1}, \eta_{2})\\\\\\
                                  \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                                  \eta = \text{Design ratio} \\\\
                                  M_{y,d} = \text{Design moment around y-axis} \\\\
                                  W_{y} = \text{Section modulus around y-axis} \\\\
                                  M_{z,d} = \text{Design moment around z-axis} \\\\
                                  W_{z} = \text{Section modulus around z-axis} \\\\
                                  f_{m,k} = \text{Characteristic bending strength (material)} \\\\
                                  f_{c,0,k} = \text{Characteristic compressive strength (material)}\\\\
                                  \sigma_{m,y,d} = \text{Design bending stress in y-direction} \\\\
                                  \sigma_{m,z,d} = \text{Design bending stress in z-direction} \\\\
                                  \sigma_{c,0,d} = \text{Design compressive stress}\\\\
                                  f_{m,y,d,fi} = \text{Design bending strength in fire in y-direction} \\\\
                                  f_{m,z,d,fi} = \text{Design bending strength in fire in z-direction} \\\\
                                  \lambda_{rel,m} = \text{Relative slenderness ratio}\\\\
                                  E_{0,05} = \text{Fifth percentile(characteristic value) of modulus of elasticity}\\\\
                                  G_{05} = \text{Shear modulus}\\\\
                                  I_{t} = \text{Torsional constant}\\\\
                                  I_{z} = \text{Moment of inertia}\\\\
                                  L_{ef} = \text{Equivalent member length}\\\\
                                  \beta_{c} = \text{Straightness factor}\\\\
                                  K_m = \text{Redistribution factor}\\\\
                                  k_{crit} = \text{Lateral buckling coefficient}\\\\
                                  N_{d} = \text{Design axial load}\\\\
                                  A_{section} = \text{Cross-sectional}\\\\
                                  \gamma_{m, fi} = \text{Partial factor for timber in fire} \\\\
                                  \beta_{n} = \text{Notional charring rate}\\\\
                                  k_{0} = \text{Time adjustment factor}\\\\
                                  t_{fi,req} = \text{Required time of fire resistance}\\\\
                                  f_{m,20} = \text{20% fractile of bending strength at normal temperature}\\\\
                                  k_{fi} = \text{Coefficient}\\\\
                                  d_{0} = \text{ Zero-strength layer thickness (or initial char layer thickness)}\\\\
                                  d_{char,n} = \text{Char depth}\\\\
                                  b = \text{Smaller cross-sectional dimension}\\\\
                                  h = \text{Larger cross-sectional dimension}\\\\
                                  K_{mod,fi} = \text{Modification factor for fire}"
            }},
            { FireOptions.ShearAndTorsion, new LatexFormat()
            {
                PrimaryFormat =
                    @"\\\\\\
                                   \text{Torsion and Shear}\\\\\\\\\\

                                  \text{Cross-Section Reduction Due to Fire:}\\\\
                                   t_{fi,req} = {NUM_RATING_VAL} \text{ minutes}\\\\\\\\\\\\

                                  \text{Reduction Parameters:}\\\\
                                  \beta_{n} = {NUM_BN_VAL}\\\\
                                  k_{0} = {NUM_K0_VAL}\\\\
                                  d_{0} = {NUM_D0_VAL}\\\\
                                  d_{char,n} = \beta_{n} \cdot t_{fi,req} + k_{0} \cdot 7 \text{  | EC5.2, 4.2.2(1) }\\\\
                                  d_{char,n} = {NUM_DELTAFIRE_SUB}\\\\
                                  d_{char,n} = {NUM_DELTAFIRE_VAL}\\\\\\\\\\\\

                                  \text{Original dimensions:}\\\\
                                  \text{b = } {NUM_B_VAL}\\\\
                                  \text{h = } {NUM_H_VAL}\\\\\\\\\\\\

                                  \text{Effective dimensions:}\\\\
                                  \text{b = } {NUM_BE_VAL}\\\\
                                  \text{h = } {NUM_HE_VAL}\\\\\\\\\\\\

                                   \tau_{max} = \frac{3V}{2 b_{ef} h}\\\\\\
                                   b_{ef} = k_{cr} \cdot b \text{   | EC5, equation 6.13a}\\\\\\
                                   \tau_{max} = \frac{3V}{2(k_{cr} b) h}\\\\\\\\\\\\\\\\

                                   \tau_{max,d,y} = \frac{3}{2} \cdot \frac{V_{y}}{k_{cr} \cdot A_{section}}\\\\\\
                                   \tau_{max,d,y} = {NUM_TAU1_SUB}\\\\\\
                                   \tau_{max,d,y} = {NUM_TAU1_VAL}\\\\\\\\\\\\\\\\

                                   \tau_{max,d,z} = \frac{3}{2} \cdot \frac{V_{z}}{k_{cr} \cdot A_{section}}\\\\\\
                                   \tau_{max,d,z} = {NUM_TAU2_SUB}\\\\\\
                                   \tau_{max,d,z} = {NUM_TAU2_VAL}\\\\\\\\\\\\\\\\

                                    f_{v,20} = k_{fi} \cdot f_{v,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                                    f_{v,20} = {NUM_FV20_SUB}\\\\\\
                                    f_{v,20} = {NUM_FV20_VAL}\\\\\\\\\\\\\\\\

                                    f_{v,d,fi} = K_{mod,fi} \cdot \frac{f_{v,20}}{\gamma_{m,fi}}\\\\\\
                                    f_{v,d,fi} = {NUM_FVD_SUB}\\\\\\
                                    f_{v,d,fi} = {NUM_FVD_VAL}\\\\\\\\\\\\\\\\

                                   \tau_{tor,d} \leq k_{shape} f_{v,d,fi}\text{   | EC5, equation 6.14}\\\\\\
                                   \tau_{tor,d} = \frac{M_{t}}{W_{t}}\\\\\\
                                   \tau_{tor,d} = {NUM_TAU_SUB}\\\\\\
                                   \tau_{tor,d} = {NUM_TAU_VAL}\\\\\\\\\\\\\\\\
                                   
                                   k_{shape} = \min(1 + 0.15 \cdot \frac{h}{b}, 2)\text{   | EC5, equation 6.15}\\\\\\
                                   k_{shape} = {NUM_KSH_SUB}\\\\\\
                                   k_{shape} = {NUM_KSH_VAL}\\\\\\\\\\\\\\\\

                                   \eta_{shear,y} = \frac{\tau_{max,d,y}}{f_{v,d,fi}}\\\\\\
                                   \eta_{shear,y} = {NUM_SHEARY_SUB}\\\\\\
                                   \eta_{shear,y} = {NUM_SHEARY_VAL}\\\\\\\\\\\\\\\\
                 
                                   \eta_{shear,z} = \frac{\tau_{max,d,z}}{f_{v,d,fi}}\\\\\\
                                   \eta_{shear,z} = {NUM_SHEARZ_SUB}\\\\\\
                                   \eta_{shear,z} = {NUM_SHEARZ_VAL}\\\\\\\\\\\\\\\\

                                   \eta_{tor} = \frac{\tau_{tor,d}}{k_{shape} \cdot f_{v,d,fi}}\\\\\\
                                   \eta_{tor} = {NUM_TOR_SUB}\\\\\\
                                   \eta_{tor} = {NUM_TOR_VAL}\\\\\\\\\\\\\\\\

                                   \eta = \max(\eta_{shear,y}^2 + \eta_{tor}, \eta_{shear,z}^2 + \eta_{tor})\\\\\\
                                   \eta = {NUM_ETA_SUB}\\\\\\
                                   \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                                   \eta = \text{Design ratio} \\\\
                                   \tau_{max,d,y} = \text{Maximum design shear stress in the y-direction} \\\\
                                   \tau_{max,d,z} = \text{Maximum design shear stress in the z-direction} \\\\ 
                                   A_{section} = \text{Cross-sectional area}\\\\
                                   V_{y} = \text{Shear force in the y-direction}\\\\
                                   V_{z} = \text{Shear force in the z-direction}\\\\
                                   k_{cr} = \text{Crack factor}\\\\
                                   f_{v,k} = \text{Characteristic shear strength}\\\\
                                   f_{v,d,fi} = \text{Design shear strength in fire}\\\\
                                   \gamma_{m,fi} = \text{Partial factor for timber in fire} \\\\
                                   \beta_{n} = \text{Notional charring rate}\\\\
                                   k_{0} = \text{Time adjustment factor}\\\\
                                   d_{0} = \text{ Zero-strength layer thickness (or initial char layer thickness)}\\\\
                                   d_{char,n} = \text{Char depth}\\\\
                                   k_{fi} = \text{Coefficient}\\\\
                                   f_{v,20} = \text{20% fractile of shear strength at normal temperature}\\\\
                                   t_{fi,req} = \text{Required time of fire resistance}\\\\
                                   b = \text{Smaller cross-sectional dimension}\\\\
                                   h = \text{Larger cross-sectional dimension}\\\\
                                   K_{mod,fi} = \text{Modification factor for fire}",
                SecondaryFormat =
                    @"\\\\\\
                                   \text{Torsion and Shear}\\\\\\\\\\

                                   \text{Cross-Section Reduction Due to Fire:}\\\\
                                   t_{fi,req} = {NUM_RATING_VAL} \text{ minutes}\\\\\\\\\\\\

                                   \text{Reduction Parameters:}\\\\
                                   \beta_{n} = {NUM_BN_VAL}\\\\
                                   k_{0} = {NUM_K0_VAL}\\\\
                                   d_{0} = {NUM_D0_VAL}\\\\
                                   d_{char,n} = \beta_{n} \cdot t_{fi,req} + k_{0} \cdot 7 \text{  | EC5.2, 4.2.2(1) }\\\\
                                   d_{char,n} = {NUM_DELTAFIRE_SUB}\\\\
                                   d_{char,n} = {NUM_DELTAFIRE_VAL}\\\\\\\\\\\\

                                   \text{Original dimensions:}\\\\
                                   \text{b = } {NUM_B_VAL}\\\\
                                   \text{h = } {NUM_H_VAL}\\\\\\\\\\\\

                                   \text{Effective dimensions:}\\\\
                                   \text{b = } {NUM_BE_VAL}\\\\
                                   \text{h = } {NUM_HE_VAL}\\\\\\\\\\\\


                                   \tau_{max} = \frac{3V}{2 b_{ef} h}\\\\\\
                                   b_{ef} = k_{cr} \cdot b \text{   | EC5, equation 6.13a}\\\\\\
                                   \tau_{max} = \frac{3V}{2(k_{cr} b) h}\\\\\\\\\\\\\\\\

                                   \tau_{max,d,y} = \frac{3}{2} \cdot \frac{V_{y}}{k_{cr} \cdot A_{section}}\\\\\\
                                   \tau_{max,d,y} = {NUM_TAU1_SUB}\\\\\\
                                   \tau_{max,d,y} = {NUM_TAU1_VAL}\\\\\\\\\\\\\\\\

                                   \tau_{max,d,z} = \frac{3}{2} \cdot \frac{V_{z}}{k_{cr} \cdot A_{section}}\\\\\\
                                   \tau_{max,d,z} = {NUM_TAU2_SUB}\\\\\\
                                   \tau_{max,d,z} = {NUM_TAU2_VAL}\\\\\\\\\\\\\\\\

                                    f_{v,20} = k_{fi} \cdot f_{v,k} \text{  | EC5.2, 2.3(3) }\\\\\\
                                    f_{v,20} = {NUM_FV20_SUB}\\\\\\
                                    f_{v,20} = {NUM_FV20_VAL}\\\\\\\\\\\\\\\\

                                    f_{v,d,fi} = K_{mod,fi} \cdot \frac{f_{v,20}}{\gamma_{m,fi}}\\\\\\
                                    f_{v,d,fi} = {NUM_FVD_SUB}\\\\\\
                                    f_{v,d,fi} = {NUM_FVD_VAL}\\\\\\\\\\\\\\\\
                   
                                   \eta_1 = \frac{\tau_{max,d,y}}{f_{v,d,fi}}\\\\\\
                                   \eta_1 = {NUM_ETA1_SUB}\\\\\\
                                   \eta_1 = {NUM_ETA1_VAL}\\\\\\\\\\\\\\\\
                 
                                   \eta_2 = \frac{\tau_{max,d,z}}{f_{v,d,fi}}\\\\\\
                                   \eta_2 = {NUM_ETA2_SUB}\\\\\\
                                   \eta_2 = {NUM_ETA2_VAL}\\\\\\\\\\\\\\\\

                                   \eta = \max(\eta_1, \eta_2)\\\\\\
                                   \eta = {NUM_ETA_VAL}\\\\\\\\\\\\\\\\

                                   \eta = \text{Design ratio} \\\\
                                   \tau_{max,d,y} = \text{Maximum design shear stress in the y-direction} \\\\
                                   \tau_{max,d,z} = \text{Maximum design shear stress in the z-direction} \\\\ 
                                   A_{section} = \text{Cross-sectional area}\\\\
                                   V_{y} = \text{Shear force in the y-direction}\\\\
                                   V_{z} = \text{Shear force in the z-direction}\\\\
                                   k_{cr} = \text{Crack factor}\\\\
                                   f_{v,k} = \text{Characteristic shear strength}\\\\
                                   f_{v,d,fi} = \text{Design shear strength in fire}\\\\
                                   \gamma_{m,fi} = \text{Partial factor for timber in fire} \\\\
                                   \beta_{n} = \text{Notional charring rate}\\\\
                                   k_{0} = \text{Time adjustment factor}\\\\
                                   d_{0} = \text{ Zero-strength layer thickness (or initial char layer thickness)}\\\\
                                   d_{char,n} = \text{Char depth}\\\\
                                   k_{fi} = \text{Coefficient}\\\\
                                   f_{v,20} = \text{20% fractile of shear strength at normal temperature}\\\\
                                   t_{fi,req} = \text{Required time of fire resistance}\\\\
                                   b = \text{Smaller cross-sectional dimension}\\\\
                                   h = \text{Larger cross-sectional dimension}\\\\
                                   K_{mod,fi} = \text{Modification factor for fire}"
            } }
        };

        /// <summary>
        /// Pairs the two template variants for one check and is only ever created inside Mapping's
        /// initializer. Both properties are set through object-initializer syntax. They are public
        /// setters on a private type, so only code in Fire can change them, and nothing shown does
        /// so after the map is built.
        /// </summary>
        private class LatexFormat
        {
            /// <summary>
            /// Set in every Mapping entry, and returned whenever no usable SecondaryFormat exists
            /// or the caller asks for the primary form. For the two buckling checks it holds the
            /// variant that includes the slenderness and instability-factor steps. For the
            /// torsion-and-shear check it holds the variant that combines shear and torsion ratios
            /// into one eta.
            /// </summary>
            public string PrimaryFormat { get; set; }
            /// <summary>
            /// Set only for CompressionAndBending_634bot, CompressionAndBending_634top and
            /// ShearAndTorsion. In every other entry it keeps the default null for a string
            /// property, so asking those checks for the secondary form still yields PrimaryFormat.
            /// In the entries where it is set, it holds a shorter variant: for 634bot it has no
            /// slenderness or k_c steps, for 634top it has no compression-strength or buckling
            /// steps and uses bending-only eta terms, and for ShearAndTorsion it has no torsion
            /// terms.
            /// </summary>
            public string SecondaryFormat { get; set; }
        }

        /// <summary>
        /// Returns the raw template text for option, with no substitution done. usePrimaryFormat =
        /// true always gives PrimaryFormat. usePrimaryFormat = false gives SecondaryFormat only
        /// when that entry has a non-empty one. Trace: (ShearAndTorsion, false) returns the
        /// shear-only secondary text. (Tension, false) finds a null SecondaryFormat and returns
        /// Tension's PrimaryFormat. An option with no map entry returns the fixed fallback
        /// sentence.
        /// </summary>
        public static string GetLatexEquation(FireOptions option, bool usePrimaryFormat)
        {
            // TryGetValue does not throw for an enum key, including a value cast from an integer
            // that names no member; such a key simply misses. The map is never written after
            // initialisation, so concurrent lookups from several threads read a stable dictionary.
            if (Mapping.TryGetValue(option, out var format))
            {
                // Both conditions must hold to take the secondary text. string.IsNullOrEmpty
                // treats a null SecondaryFormat and an empty string alike, so an entry with an
                // empty secondary string falls back to the primary one instead of returning empty
                // text.
                return !usePrimaryFormat && !string.IsNullOrEmpty(format.SecondaryFormat)
                    ? format.SecondaryFormat
                    : format.PrimaryFormat;
            }

            // Plain text with no braced tokens. The method returns a string rather than null or an
            // exception for an unmapped option, so a caller that runs token replacement on the
            // result gets this sentence back unchanged.
            return "No LaTeX equation available.";
        }
    }
}
